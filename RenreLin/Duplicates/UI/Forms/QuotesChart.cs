/*
 * Lets the user pick up to 10 stocks or funds plus up to 5 overlay indices, a chart style, period,
 * price adjustment, image size and colour scheme, then exports each security to its own Excel
 * worksheet with a chart. An export button validates the input, queues the two-argument
 * CreateQuoteChart on a thread-pool worker and shows a progress dialog. The worker builds one text
 * query script, runs it, turns each returned table into an object array and hands it to the
 * matching chart builder. The static hsColor map, filled from configuration or the custom-colour
 * dialog, feeds the series colours. Closing only hides the form, so InstanceQuotesChart keeps
 * handing back one live instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using GaldaLix.ComponentUI.Assist;
using GaldaLix.ComponentUI.Uscs;
using GaldaLix;
using GaldaLix.ComponentUI.UserControls;
using GalraNix.Helper;
using PriroVel;
using LanraVel;
using TalreRo.Code.UtilityBaseClass;
using WellaNia;
using EmOfficeInterface;
using LanraVel.ObjectModel;
using RenreLin.Utils;
using RenreLin.UI.UserControls;
using CheckBox = System.Windows.Forms.CheckBox;
using ListBox = System.Windows.Forms.ListBox;
using DataTable = System.Data.DataTable;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// One instance is reused through InstanceQuotesChart; the FormClosing handler hides it instead
    /// of disposing it, so selections survive between openings.
    /// </summary>
    public class QuotesChart : Form
    {
        /// <summary>
        /// Chosen by rbtn_xian (linear) versus any other state (logarithmic) and mapped to the
        /// Excel value axis XlScaleType in each chart builder.
        /// </summary>
        public enum ScaleType { ScaleLinear = 0, Logarithmic = 1 }
        /// <summary>
        /// Cached instance for InstanceQuotesChart; replaced only when null or disposed.
        /// </summary>
        private static QuotesChart _quotesChart;

        /// <summary>
        /// Shared helper for DataTable-to-array conversion, string-to-double conversion, column
        /// letters and generated colour lists; every chart path goes through this field.
        /// </summary>
        private GalraNix.Helper.CommonCalculation calcuation = new CommonCalculation("QuotesChart");
        /// <summary>
        /// Total overlay count: securitiesPool2 entries plus checked index boxes, recomputed by
        /// SecuIndexChecked. It starts at 1, matching ck_SZZS being checked in the designer, and
        /// btnCustomColor_Click treats 0 as no overlay chosen.
        /// </summary>
        public static int SelectedIndexCount = 1;
        /// <summary>
        /// Upper limit shared between securitiesPool2's capacity and the four index check boxes;
        /// IndexCheckboxChecked enforces it.
        /// </summary>
        public static int MaxIndexCount = 5;
        private CommonCalculation calculation = new CommonCalculation("QuotesChart");
        /// <summary>
        /// Static map from string keys to OLE colour integers stored as strings. Key "0" is the
        /// main price line, "6" the volume series, and numeric keys the overlay lines (see
        /// GetColorOle). It is null until the first instance runs InstanceCustomColorList.
        /// </summary>
        private static Hashtable hsColor = null;
        /// <summary>
        /// Static map read by GetColorFromCustom; the constructor clears it so a new instance
        /// starts with no per-security colours.
        /// </summary>
        public static Hashtable hsSecuColors = new Hashtable();

        /// <summary>
        /// Order matters: controls must exist before their indexes, limits and handlers are set,
        /// and colours are loaded last into the static hsColor.
        /// </summary>
        public QuotesChart()
        {
            InitializeComponent();
            // Setting cb_PSFN here raises cb_PSFN_SelectedIndexChanged, which the designer has
            // already wired, so btnCustomColor ends up disabled for scheme 0.
            cb_ZB.SelectedIndex = 0;
            cb_PSFN.SelectedIndex = 0;
            lblSelectedSecuCount.Text = "已选[0]";

            QuotesChart.hsSecuColors.Clear();
            this.securitiesPool1.HideButton(true, true, false, false);
            this.securitiesPool2.HideButton(false, true, false, false);

            // The stock pool is capped at 10 entries; the overlay pool starts at MaxIndexCount but
            // SecuIndexChecked later lowers it by the number of checked index boxes.
            this.securitiesPool1.IsMaxNumber = true;
            this.securitiesPool1.MaxNumber = 10;

            this.securitiesPool2.IsMaxNumber = true;
            this.securitiesPool2.MaxNumber = QuotesChart.MaxIndexCount;

            // The two pools report list changes differently: pool 1 only refreshes the count
            // label, pool 2 recomputes the overlay total and pool 2's capacity.
            securitiesPool1.ListBoxItemChangedHandler += new EventHandler(spSecuPool_ListBoxItemChangedHandler);
            securitiesPool2.ListBoxItemChangedHandler += new EventHandler(securitiesPool2_ListBoxItemChangedHandler);

            // The main pool offers stocks and funds; the overlay pool below also offers indices.
            List<EBlockCategory> category = new List<EBlockCategory>(2);
            category.Add(EBlockCategory.STOCK);
            category.Add(EBlockCategory.Fund);
            this.securitiesPool1.BlockCategoryList = category;

            List<EBlockCategory> category2 = new List<EBlockCategory>(3);
            category2.Add(EBlockCategory.STOCK);
            category2.Add(EBlockCategory.Fund);
            category2.Add(EBlockCategory.Index);
            this.securitiesPool2.BlockCategoryList = category2;

            InstanceCustomColorList();
        }

        /// <summary>
        /// Always replaces hsColor with a new empty table, then fills it from the
        /// "Custom_QuoteChartColor" setting, or from "System_QuoteChartColor" when the custom one
        /// is missing. If neither exists, hsColor stays empty and the Get*ColorOle methods fall
        /// back to their built-in colours. Any exception is logged and swallowed, leaving hsColor
        /// empty but non-null.
        /// </summary>
        private void InstanceCustomColorList()
        {
            try
            {
                QuotesChart.hsColor = new Hashtable();
                GalraNix.XmlConfigData.ConfigurationAdd config = GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.GetConfiguration("Custom_QuoteChartColor");
                if (config == null)
                    config = GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                if (config != null)
                {
                    ReadColorFromConfig(config);
                }
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// Parses a "key:value|key:value" string into hsColor. Example: "0:255|6:42" adds "0"→"255"
        /// and "6"→"42". Entries without a ':' are skipped, a repeated key keeps its first value,
        /// and text after a second ':' is ignored. It does not clear hsColor, so callers clear it
        /// first when they want a fresh set.
        /// </summary>
        private void ReadColorFromConfig(GalraNix.XmlConfigData.ConfigurationAdd config)
        {
            string valueStr = config.Value;
            string[] values = valueStr.Split('|');
            for (int i = 0, length = values.Length; i < length; i++)
            {
                string kv = values[i];
                string[] kvs = kv.Split(':');
                if (kvs.Length > 1 && !QuotesChart.hsColor.ContainsKey(kvs[0]))
                    QuotesChart.hsColor.Add(kvs[0], kvs[1]);
            }
        }

        /// <summary>
        /// Returns the cached form, or builds a new one when there is none or it was disposed. A
        /// new build resets the static hsSecuColors and reloads hsColor.
        /// </summary>
        public static QuotesChart InstanceQuotesChart()
        {
            if (_quotesChart == null || _quotesChart.IsDisposed)
                _quotesChart = new QuotesChart();
            return _quotesChart;
        }

        /// <summary>
        /// Keeps SelectedIndexCount and pool 2's capacity in step whenever the user adds or removes
        /// an overlay security.
        /// </summary>
        private void securitiesPool2_ListBoxItemChangedHandler(object sender, EventArgs e)
        {
            SecuIndexChecked(ref QuotesChart.SelectedIndexCount);
        }

        /// <summary>
        /// Writes the static count directly as pool-2 entries plus checked boxes, and sets pool 2's
        /// capacity to MaxIndexCount minus checked boxes. Example: 2 securities in pool 2 and 2
        /// boxes checked give a count of 4 and a pool capacity of 3.
        /// </summary>
        protected void SecuIndexChecked(ref int _selectedIndexcount)
        {
            QuotesChart.SelectedIndexCount = this.securitiesPool2.SecuCodeCollection.Count;
            int checkedCount = 0;
            if (ck_SZZS.Checked)
                checkedCount++;
            if (ckSZCZ.Checked)
                checkedCount++;
            if (ckSZAG.Checked)
                checkedCount++;
            if (ckHS300.Checked)
                checkedCount++;
            QuotesChart.SelectedIndexCount += checkedCount;
            this.securitiesPool2.MaxNumber = QuotesChart.MaxIndexCount - checkedCount;
        }

        /// <summary>
        /// Recounts first, then rolls back a check that pushes the total past 5. Example: pool 2
        /// holds 3 and 2 boxes are checked (count 5); checking a third box gives 6, so the box is
        /// unchecked, which fires this handler again and recounts to 5. Pool 2's capacity is then
        /// pinned to its current size so nothing more can be added.
        /// </summary>
        protected void IndexCheckboxChecked(object sender, EventArgs e)
        {
            SecuIndexChecked(ref QuotesChart.SelectedIndexCount);
            if (QuotesChart.SelectedIndexCount > QuotesChart.MaxIndexCount)
            {
                ((CheckBox)sender).Checked = false;
                this.securitiesPool2.MaxNumber = this.securitiesPool2.SecuCodeCollection.Count;
                MessageBox.Show("最多叠加5只指数");
            }
        }

        /// <summary>
        /// Close is routed through QuotesChart_FormClosing, so this only hides the form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 添加证券名单中选择一只证券时触发事件，更新已选证券数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spSecuPool_ListBoxItemChangedHandler(object sender, EventArgs e)
        {
            // Casts the sender to ListBox, so the pool must raise this event with its list box as
            // the sender.
            this.lblSelectedSecuCount.Text = string.Format("已选[{0}]", ((ListBox)sender).Items.Count);
        }

        /// <summary>
        /// Every close request is cancelled and the form is hidden, so the cached instance stays
        /// usable; the export handlers rely on Close to get the form out of the way before the
        /// progress dialog opens.
        /// </summary>
        private void QuotesChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Branches on the sender's control name, not on its Checked value. The three presets write
        /// fixed sizes and lock the numeric boxes: 800×600, 640×480 and 360×300. "Custom" unlocks
        /// them for manual entry.
        /// </summary>
        protected void ImportImageSizeChange(object sender, EventArgs e)
        {
            string checkbox = ((RadioButton)sender).Name;
            switch (checkbox)
            {
                case "rbtn_image_Max":
                    this.SetImportImageSize(800, 600);
                    this.num_Height.Enabled = false;
                    this.num_Width.Enabled = false;
                    break;
                case "rbtn_image_middle":
                    this.SetImportImageSize(640, 480);
                    this.num_Height.Enabled = false;
                    this.num_Width.Enabled = false;
                    break;
                case "rbtn_image_small":
                    this.SetImportImageSize(360, 300);
                    this.num_Height.Enabled = false;
                    this.num_Width.Enabled = false;
                    break;
                case "rbtn_image_custom":
                    this.num_Height.Enabled = true;
                    this.num_Width.Enabled = true;
                    break;
                default:
                    this.num_Height.Enabled = false;
                    this.num_Width.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// NumericUpDown.Value throws when set past Maximum; the designer caps height at 600 and
        /// width at 800, so every preset fits.
        /// </summary>
        protected void SetImportImageSize(int _width, int _height)
        {
            this.num_Height.Value = _height;
            this.num_Width.Value = _width;
        }

        protected void ChangeStockKLineEnabled(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Export in price mode. With scheme 0 the system colours replace whatever hsColor held,
        /// including custom ones. The progress dialog travels to the worker inside ThreadInfoClass
        /// with Params "price". The worker is queued before ShowDialog blocks this thread, and the
        /// worker drives the dialog through SetupThread, StepTo and End.
        /// </summary>
        private void btnImportExcel_Price_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsRightParam())
                {
                    if (this.cb_PSFN.SelectedIndex == 0)
                    {
                        GalraNix.XmlConfigData.ConfigurationAdd config = GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                        if (config != null)
                        {
                            QuotesChart.hsColor.Clear();
                            ReadColorFromConfig(config);
                        }
                    }
                    ThreadDialogWithProcess tdp = new ThreadDialogWithProcess();//线程框
                    tdp.Text = "正在生成行情图……";
                    ThreadInfoClass tic = new ThreadInfoClass();
                    tic.ShowForm = tdp;
                    tic.Params = "price";
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CreateQuoteChart), tic);
                    this.Close();

                    tdp.ShowDialog();
                }
            }
            catch (Exception exp) { LogHelper.Error(exp); }
        }

        /// <summary>
        /// Needs at least one security in pool 1. The custom scheme (index 1) also needs at least
        /// one colour in hsColor, which is non-null once the constructor has run.
        /// </summary>
        private bool IsRightParam()
        {
            if (securitiesPool1.SecuCodeCollection.Count == 0)
            {
                MessageBox.Show("请至少选择一只要查看行情的股票");
                return false;
            }
            else if(this.cb_PSFN.SelectedIndex==1 && hsColor.Count <= 0)
            {
                MessageBox.Show("请选择自定义线条的颜色");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Thread-pool entry point: reads every option from the form's controls, builds one query
        /// script, runs it, then builds one worksheet per returned table. Any exception is logged;
        /// the progress dialog's End call still runs in finally.
        /// </summary>
        private void CreateQuoteChart(object parms)
        {
            // Immediately overwritten through the out parameter with "price" or "rate" from
            // ThreadInfoClass.Params.
            string paramStr = "price"; //默认为股价的图
            ThreadDialogWithProcess tdp = InitializeThreadForm(parms, out paramStr);
            try
            {
                //获取参数
                List<string> selectedSecuList = (List<string>)securitiesPool1.SecuCodeContainMarketCollection;//已选列表代码
                Dictionary<int, string> dicFundCodeIndex = GetFundCodeIndex(selectedSecuList, securitiesPool1.FundCodeList);
                // AppendIndexCode adds the checked fixed indices to the list returned by pool 2
                // and skips codes already present.
                List<string> selectedIndexList = AppendIndexCode((List<string>)securitiesPool2.SecuCodeContainMarketCollection);//指数列表代码
                DateTime[] time = new DateTime[2] { control_DateRange1.BeginDate, control_DateRange1.EndDate };
                ScaleType y_Type = rbtn_xian.Checked ? ScaleType.ScaleLinear : ScaleType.Logarithmic;
                string ChartType = GetChartType();  //获取图的样式：蜡烛线(LZX)、美国线(MGX)、趋势线(QSX)
                bool IFCJJE = ck_CJJE.Checked;
                // Period codes sent to the query: 1 day (default, also when no period button is
                // checked), 2 week, 3 month.
                int Period = 1;//周期(1--日;2--周;3--月)
                if (rbtn_series_week.Checked)
                {
                    Period = 2;
                }
                else if (rbtn_series_month.Checked)
                {
                    Period = 3;
                }
                int Display = 0;//0:默认;2:显示成交金额
                if (ck_CJJE.Checked)
                    Display = 2;
                // Adjustment codes: 1 none (default), 3 for rbtn_qfq, 2 for rbtn_hfq.
                int AdjustFlag = 1; //1:不复权;3:前复权;2:后复权
                if (rbtn_qfq.Checked)
                {
                    AdjustFlag = 3;
                }
                else if (rbtn_hfq.Checked)
                {
                    AdjustFlag = 2;
                }
                int DataType = 1; //1:价格;2:百分比
                if (paramStr=="rate")
                {
                    DataType = 2;
                }

                // Only the QSX style keeps overlays; for LZX and MGX, PriceData becomes 2 and the
                // overlay list is emptied, so CprSecuCodeS is sent as an empty string.
                int PriceData = 1;
                if (ChartType != "QSX")
                {
                    PriceData = 2;
                    selectedIndexList.Clear();
                }
                // Step 1 of the 3 steps set up in InitializeThreadForm.
                tdp.SetDisplayText("正在查询数据……");
                tdp.StepTo(1);

                // Script layout: a "$-fun" line, a "$name=" line, a "$secucode=" line with all
                // codes comma-joined, then one "$SecuCode=…" line per security. Example for codes
                // A and B with overlay X: "$secucode=A,B", then
                // "$SecuCode=A,…,CprSecuCodeS=X,TableName=A" and the same line for B.
                StringBuilder stb = new StringBuilder();
                stb.Append(@"$-fun" + Environment.NewLine);
                string cprStr = string.Empty;
                string secuCode = AppendListToString(selectedSecuList, ref cprStr);
                // cprStr holds one fixed code plus a comma per security, so the trailing comma is
                // cut off here. An empty list would already have thrown inside AppendListToString.
                stb.Append(string.Format("$name={0}{1}", cprStr.Substring(0, cprStr.Length - 1), Environment.NewLine));
                stb.Append(string.Format("$secucode={0}{1}", secuCode, Environment.NewLine));
                // TableName is the security's own code, so each result table and its worksheet
                // ("code-行情图") are named after that security.
                foreach (string tmp_secuCode in selectedSecuList)
                {
                    stb.Append(string.Format("$SecuCode={0},StartDate={1},EndDate={2},Period={3},DisPlay={4},AdjustFlag={5},DataType={6},PriceData={7},CprSecuCodeS={8},TableName={9}{10}",
                                        tmp_secuCode,
                                        time[0].ToString("yyyy-MM-dd"),
                                        time[1].ToString("yyyy-MM-dd"),
                                        Period,
                                        Display,
                                        AdjustFlag,
                                        DataType,
                                        PriceData,
                                        AppendListToString(selectedIndexList),
                                        tmp_secuCode,
                                        Environment.NewLine));
                }

                // The result is cast with "as", so a non-DataSet result becomes null and ds.Tables
                // throws; the outer catch logs it.
                DataSet ds = GalraNix.Globals.AppGlobal.App.DataQuery.QueryIndicate(stb.ToString()) as DataSet;
                tdp.SetDisplayText("正在填充……");
                tdp.StepTo(2);
                // Each returned table becomes its own worksheet and chart, in the order the
                // DataSet holds them.
                if (ds.Tables.Count > 0)
                {
                    foreach (DataTable dt_Result in ds.Tables)
                    {
                        object[,] objResul;
                        // QSX tables are converted unchanged. LZX and MGX tables are first
                        // reshaped into the column order that Excel's stock chart types read.
                        if (ChartType == "QSX")
                            objResul = calcuation.ConvertDataTableToArray(dt_Result);
                        else if (ChartType == "LZX")
                            objResul = calcuation.ConvertDataTableToArray(ChangeTOLZX(dt_Result, IFCJJE));
                        else
                            objResul = calcuation.ConvertDataTableToArray(ChangeTOMGX(dt_Result, IFCJJE));

                        // The size boxes are read from this worker thread and converted through
                        // their string form into doubles for the chart size.
                        CreateQuoteChart(ChartType, dt_Result.TableName + "-行情图", objResul,
                            calcuation.ConvertStrToDouble(this.num_Width.Value.ToString()), calcuation.ConvertStrToDouble(this.num_Height.Value.ToString()),
                            this.ck_CJJE.Checked, y_Type, paramStr, dicFundCodeIndex, dt_Result.TableName);
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else
                {
                    LogHelper.Info("没有查询到数据，命令:" + stb.ToString());
                }
                // Final step 3 once every table has been drawn, or after the no-data log entry.
                tdp.StepTo(3);
            }
            catch (Exception e) { LogHelper.Error(e); }
            finally
            {
                // End runs in finally, so the dialog shown by the export handler is signalled even
                // after an exception.
                if(tdp!=null)
                tdp.End();
            }
        }

        //获取基金代码在已选列表中的位置
        private Dictionary<int, string> GetFundCodeIndex(List<string> SelectedCodeList, List<string> FundCodeList)
        {
            // Maps a position in the selected list to a fund code, by comparing every fund code
            // with every selected code. Example: selected [A, F, B] and funds [F] give {1: "F"}.
            // Both lists must use the same code format to match. If FundCodeList holds a code
            // twice, Add throws for the repeated position.
            Dictionary<int, string> dicFundCodeIndex = new Dictionary<int, string>(10);
            for (int i = 0, foundListLength = FundCodeList.Count; i < foundListLength; i++)
            {
                for (int j = 0, selectedLength = SelectedCodeList.Count; j < selectedLength; j++)
                {
                    if (FundCodeList[i] == SelectedCodeList[j])
                    {
                        dicFundCodeIndex.Add(j, FundCodeList[i]);
                    }
                }
            }
            return dicFundCodeIndex;
        }

        /// <summary>
        /// 转换为美国线table
        /// </summary>
        /// <param name="tableSource"></param>
        /// <returns></returns>
        private DataTable ChangeTOMGX(DataTable tableSource, bool IFCJJE)
        {
            // Builds date, optional amount (PayPrice), BaseMax, BaseMin, BaseClosed. This
            // volume-first, high-low-close order is what Excel's xlStockVHLC and xlStockHLC chart
            // types expect. The result has 5 columns with amount and 4 without.
            DataTable tableResult = CreateTableByColumns(IFCJJE ? 5 : 4);
            for (int i = 0, rowCount = tableSource.Rows.Count; i < rowCount; i++)
            {
                DataRow dr = tableResult.NewRow();
                dr[0] = tableSource.Rows[i]["TradeDate"];//日期列
                if (IFCJJE)
                {
                    dr[1] = tableSource.Rows[i]["PayPrice"];
                    dr[2] = tableSource.Rows[i]["BaseMax"];
                    dr[3] = tableSource.Rows[i]["BaseMin"];
                    dr[4] = tableSource.Rows[i]["BaseClosed"];
                }
                else
                {
                    dr[1] = tableSource.Rows[i]["BaseMax"];
                    dr[2] = tableSource.Rows[i]["BaseMin"];
                    dr[3] = tableSource.Rows[i]["BaseClosed"];
                }
                tableResult.Rows.Add(dr);
            }
            return tableResult;
        }

        /// <summary>
        /// 转换为蜡烛线 table
        /// </summary>
        /// <param name="tableSource"></param>
        /// <returns></returns>
        private DataTable ChangeTOLZX(DataTable tableSource, bool IFCJJE)
        {
            // Same as ChangeTOMGX but adds BaseOpen before the high, giving the
            // volume-open-high-low-close order that xlStockVOHLC and xlStockOHLC expect: 6 columns
            // with amount, 5 without.
            DataTable tableResult = CreateTableByColumns(IFCJJE ? 6 : 5);
            for (int i = 0, rowCount = tableSource.Rows.Count; i < rowCount; i++)
            {
                DataRow dr = tableResult.NewRow();
                dr[0] = tableSource.Rows[i]["TradeDate"];//日期列
                if (IFCJJE)
                {
                    dr[1] = tableSource.Rows[i]["PayPrice"];
                    dr[2] = tableSource.Rows[i]["BaseOpen"];
                    dr[3] = tableSource.Rows[i]["BaseMax"];
                    dr[4] = tableSource.Rows[i]["BaseMin"];
                    dr[5] = tableSource.Rows[i]["BaseClosed"];
                }
                else
                {
                    dr[1] = tableSource.Rows[i]["BaseOpen"];
                    dr[2] = tableSource.Rows[i]["BaseMax"];
                    dr[3] = tableSource.Rows[i]["BaseMin"];
                    dr[4] = tableSource.Rows[i]["BaseClosed"];
                }

                tableResult.Rows.Add(dr);
            }
            return tableResult;
        }


        /// <summary>
        /// Creates columnsCount columns with no explicit name; DataTable assigns default names such
        /// as Column1, so callers address them by position only.
        /// </summary>
        private DataTable CreateTableByColumns(int columnsCount)
        {
            DataTable tableResult = new DataTable();
            for (int i = 0; i < columnsCount; i++)
            {
                DataColumn d = new DataColumn();
                tableResult.Columns.Add(d);
            }
            return tableResult;
        }

        /// <summary>
        /// Comma-joins the list without a trailing comma; example ["X", "Y"] gives "X,Y", and an
        /// empty list gives an empty string.
        /// </summary>
        private string AppendListToString(IList<string> list)
        {
            if (list.Count > 0)
            {
                StringBuilder stb = new StringBuilder();
                foreach (string str in list)
                {
                    stb.Append(str + ",");
                }
                return stb.ToString().Substring(0, stb.Length - 1);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Comma-joins the list and also adds one fixed code plus a comma to indCode for each
        /// element, leaving the trailing comma for the caller to remove. With an empty list,
        /// Substring(0, -1) throws ArgumentOutOfRangeException.
        /// </summary>
        private string AppendListToString(IList<string> list, ref string indCode)
        {
            StringBuilder stb = new StringBuilder();
            foreach (string str in list)
            {
                stb.Append(str + ",");
                indCode = indCode + "100000000006690,";
            }
            return stb.ToString().Substring(0, stb.Length - 1);
        }

        /// <summary>
        /// Falls back to "QSX" when none of the three style buttons is checked.
        /// </summary>
        private string GetChartType()
        {
            if (rbtn_Series.Checked)
                return "QSX";
            else if (rbtn_MGX.Checked)
                return "MGX";
            else if (rbtn_LZX.Checked)
                return "LZX";
            else
                return "QSX";
        }

        /// <summary>
        /// Expects parms to be the ThreadInfoClass queued by an export handler. It configures the
        /// dialog for steps 0 to 3 and returns "price" or "rate" through the out parameter.
        /// </summary>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms, out string paramStr)
        {
            ThreadInfoClass tic = parms as ThreadInfoClass;
            ThreadDialogWithProcess tdp = (ThreadDialogWithProcess)tic.ShowForm;
            paramStr = tic.Params.ToString();
            int stepCount = 3;
            tdp.SetupThread(0, stepCount);
            return tdp;
        }
        //获取周期
        private string GetQuoteType()
        {
            // Maps the period buttons to "day", "week" or "month", defaulting to "day".
            if (rbtn_series_day.Checked)
                return "day";
            else if (rbtn_series_week.Checked)
                return "week";
            else if (rbtn_series_month.Checked)
                return "month";
            else
                return "day";
        }
        //获取有数据的指数表
        private string[] GetHasDataIndexTable(DataSet ds_DataSource, string[] Array_QuoteIndexTableName)
        {
            // Keeps the names whose table in the DataSet has rows. A name with no matching table
            // makes Tables[name] null and throws.
            List<string> list_hasDataIndex = new List<string>();
            for (int i = 0, length = Array_QuoteIndexTableName.Length; i < length; i++)
            {
                if (ds_DataSource.Tables[Array_QuoteIndexTableName[i]].Rows.Count > 0)
                {
                    list_hasDataIndex.Add(Array_QuoteIndexTableName[i]);
                }
            }
            return list_hasDataIndex.ToArray();
        }

        private void CreateQuoteChart(string ChartType, string SheetName, object[,] ArrayResult, double _width, double _height, bool IFCJJE,
                ScaleType y_Type, string valueType, Dictionary<int, string> dicFundCodeIndex, string SecuCode)
        {
            // Writes the array into a new sheet at the cell from CreateActivateSingleCell, resized
            // to the array's rows × columns, and then adds a chart of the requested type. For any
            // other type string the data is written but no chart is created.
            Worksheet sheet = ExcelHelper.CreateNewWorkSheet(SheetName);
            int rows = ArrayResult.GetLength(0);
            int columns = ArrayResult.GetLength(1);
            // Column letter of the last filled column; ChangeCellFormat uses it as the right edge
            // of the two header rows.
            string columnName = calcuation.GetColumnName(columns);
            Range range = ExcelHelper.CreateActivateSingleCell().Resize[ArrayResult.GetLength(0), ArrayResult.GetLength(1)];
            ExcelHelper.FillRange(range, ArrayResult);
            if (ChartType == "QSX")//趋势线
            {
                ChangeCellFormat(rows, columns, columnName, sheet, ArrayResult);
                CreatQuoteChart(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, valueType, dicFundCodeIndex, SecuCode);
            }
            else if (ChartType == "LZX")//蜡烛线
            {
                CreateQuoteKLine(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, dicFundCodeIndex, SecuCode);
            }
            else if (ChartType == "MGX")
            {
                CreateQuoteUSALine(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, dicFundCodeIndex, SecuCode);
            }
        }

        /// <summary>
        /// Builds the header part of a result table for the given chart type. QSX gets TradingDay,
        /// ClosePrice, one column per index table and Vol; the other types delegate to
        /// CreateDataRow_KX or CreateDataRow_MGX. Any other type returns an empty table.
        /// </summary>
        private DataTable GetDataTableColumn(string StockTableName, string[] Array_IndexQuoteTableName, DataSet ds_DataSource, string ChartType, bool IsCJJE)
        {
            int indexTableCount = Array_IndexQuoteTableName.Length;
            //构建显示所需的表
            DataTable dt_Result = new DataTable();
            if (ChartType == "QSX")
            {
                dt_Result.Columns.AddRange(this.CreateColumnsArray(new string[] { "TradingDay", "ClosePrice" }));//交易日,收盘价
                dt_Result.Columns.AddRange(CreateColumnsArray(Array_IndexQuoteTableName));//指数名称
                dt_Result.Columns.AddRange(CreateColumnsArray(new string[] { "Vol" }));//收盘的成交量，有可能存在没有成交量的情况，例如停牌

                CreateDataRow_QSX(StockTableName, Array_IndexQuoteTableName, ds_DataSource, indexTableCount, dt_Result);
            }
            else if (ChartType == "LZX")//蜡烛线
            {
                CreateDataRow_KX(StockTableName, IsCJJE, dt_Result);
            }
            else if (ChartType == "MGX")
            {
                CreateDataRow_MGX(StockTableName, IsCJJE, dt_Result);
            }
            return dt_Result;
        }

        private void CreateDataRow_MGX(string StockTableName, bool IsCJJE, DataTable dt_Result)
        {
            // The security code is the part of the table name before the first '_' (see
            // GetTableName). A name without '_' makes IndexOf return -1 and Substring throw.
            string[] secuInfo = GetSecuInfo(StockTableName.Substring(0, StockTableName.IndexOf('_')), 1);
            DataColumn[] columnsName;
            if (IsCJJE)
            {
                columnsName = new DataColumn[5];
                columnsName[0] = new DataColumn("TradingDay");
                columnsName[1] = new DataColumn("Val");
                columnsName[2] = new DataColumn("HighPrice");
                columnsName[3] = new DataColumn("LowPrice");
                columnsName[4] = new DataColumn("ClosePrice");
            }
            else
            {
                columnsName = new DataColumn[4];
                columnsName[0] = new DataColumn("TradingDay");
                columnsName[1] = new DataColumn("HighPrice");
                columnsName[2] = new DataColumn("LowPrice");
                columnsName[3] = new DataColumn("ClosePrice");
            }
            dt_Result.Columns.AddRange(columnsName);
            // Header row 1 puts the security's market code in the first column and its name in the
            // last; header row 2 holds the column captions.
            DataRow dataRow1 = dt_Result.NewRow();
            dataRow1[0] = secuInfo[0];
            dataRow1[dt_Result.Columns.Count - 1] = secuInfo[1];

            DataRow dataRow2 = dt_Result.NewRow();
            if (IsCJJE)
            {
                dataRow2[0] = ("日期");
                dataRow2[1] = ("成交金额(千万)");
                dataRow2[2] = ("最高价");
                dataRow2[3] = ("最低价");
                dataRow2[4] = ("收盘价");
            }
            else
            {
                dataRow2[0] = ("日期");
                dataRow2[1] = ("最高价");
                dataRow2[2] = ("最低价");
                dataRow2[3] = ("收盘价");
            }
            dt_Result.Rows.Add(dataRow1);
            dt_Result.Rows.Add(dataRow2);
        }

        private void CreateDataRow_KX(string StockTableName, bool IsCJJE, DataTable dt_Result)
        {
            // Same layout as CreateDataRow_MGX with an extra OpenPrice column and caption.
            string[] secuInfo = GetSecuInfo(StockTableName.Substring(0, StockTableName.IndexOf('_')), 1);
            DataColumn[] columnsName;
            if (IsCJJE)
            {
                columnsName = new DataColumn[6];
                columnsName[0] = new DataColumn("TradingDay");
                columnsName[1] = new DataColumn("Val");
                columnsName[2] = new DataColumn("OpenPrice");
                columnsName[3] = new DataColumn("HighPrice");
                columnsName[4] = new DataColumn("LowPrice");
                columnsName[5] = new DataColumn("ClosePrice");
            }
            else
            {
                columnsName = new DataColumn[5];
                columnsName[0] = new DataColumn("TradingDay");
                columnsName[1] = new DataColumn("OpenPrice");
                columnsName[2] = new DataColumn("HighPrice");
                columnsName[3] = new DataColumn("LowPrice");
                columnsName[4] = new DataColumn("ClosePrice");
            }
            dt_Result.Columns.AddRange(columnsName);
            DataRow dataRow1 = dt_Result.NewRow();
            dataRow1[0] = secuInfo[0];
            dataRow1[dt_Result.Columns.Count - 1] = secuInfo[1];

            DataRow dataRow2 = dt_Result.NewRow();
            if (IsCJJE)
            {
                dataRow2[0] = ("日期");
                dataRow2[1] = ("成交金额(千万)");
                dataRow2[2] = ("开盘价");
                dataRow2[3] = ("最高价");
                dataRow2[4] = ("最低价");
                dataRow2[5] = ("收盘价");
            }
            else
            {
                dataRow2[0] = ("日期");
                dataRow2[1] = ("开盘价");
                dataRow2[2] = ("最高价");
                dataRow2[3] = ("最低价");
                dataRow2[4] = ("收盘价");
            }
            dt_Result.Rows.Add(dataRow1);
            dt_Result.Rows.Add(dataRow2);
        }

        private void CreateDataRow_QSX(string StockTableName, string[] Array_IndexQuoteTableName, DataSet ds_DataSource, int indexColumnCount, DataTable dt_Result)
        {
            string tableName;
            DataRow dataRow = dt_Result.NewRow();
            DataRow dataRow2 = dt_Result.NewRow();
            // Reading Rows[0] requires the stock table to have at least one row; otherwise it
            // throws IndexOutOfRangeException.
            DataRow stockEveryWeekDL = ds_DataSource.Tables[StockTableName].Rows[0];
            dataRow[0] = ("交易日");//交易日期

            // Row 1 carries market codes (stock, then each index at column i+2, then the stock
            // again above Vol). Row 2 carries names and the turnover caption. Index tables without
            // rows leave their two cells empty.
            string[] stockCodeAndName = GetSecuInfo(StockTableName.Substring(0, StockTableName.IndexOf('_')), 1);
            dataRow[1] = (stockCodeAndName[0]);
            dataRow2[1] = stockCodeAndName[1];

            for (int i = 0, stockNameIndexLength = Array_IndexQuoteTableName.Length; i < stockNameIndexLength; i++)
            {
                tableName = Array_IndexQuoteTableName[i];
                DataTable dt_Index = ds_DataSource.Tables[tableName];
                if (dt_Index.Rows.Count > 0)
                {
                    string[] indexCodeAndName = GetSecuInfo(dt_Index.Rows[0]["INDEXCODE"].ToString(), 2);
                    dataRow[i + 2] = (indexCodeAndName[0]);
                    dataRow2[i + 2] = indexCodeAndName[1];
                }
            }

            // indexColumnCount must equal the number of index columns added to dt_Result, so that
            // index+2 lands on the Vol column; example: 2 indices give column 4.
            dataRow[indexColumnCount + 2] = stockCodeAndName[0];
            dataRow2[indexColumnCount + 2] = "成交额(百万)";

            // Adds copies of the values through ItemArray rather than the DataRow objects
            // themselves.
            dt_Result.Rows.Add(dataRow.ItemArray);
            dt_Result.Rows.Add(dataRow2.ItemArray);
        }

        /// <summary>
        /// One column per name, in the given order.
        /// </summary>
        private DataColumn[] CreateColumnsArray(string[] Array_Columns)
        {
            DataColumn[] columns = new DataColumn[Array_Columns.Length];
            for (int i = 0, length = Array_Columns.Length; i < length; i++)
            {
                columns[i] = new DataColumn(Array_Columns[i]);
            }
            return columns;
        }

        private string GetIndexPriceByTradingDay(DataTable tmp_IndexQuoteDataTable, DateTime tmp_TradingDay)
        {
            // Filters on ENDDATE with the DateTime turned into text by the current culture, and
            // returns the "NEW" value of the first match, or "0.0" when none matches.
            DataRow[] rows_IndexQuote = tmp_IndexQuoteDataTable.Select("ENDDATE = '" + tmp_TradingDay + "'");
            if (rows_IndexQuote.Length > 0)
                return rows_IndexQuote[0]["NEW"].ToString();
            else
                return "0.0";
        }

        /// <summary>
        /// Adds the fixed market codes of the checked index boxes to the list it is given, and
        /// returns that same list. Codes already in the list are not repeated. The add order (SZZS,
        /// HS300, SZCZ, SZAG) sets their order in CprSecuCodeS.
        /// </summary>
        private List<string> AppendIndexCode(List<string> SelectIndexList)
        {
            if (ck_SZZS.Checked && !SelectIndexList.Contains("000001.SH"))
                SelectIndexList.Add("000001.SH");//上证综合
            if (ckHS300.Checked && !SelectIndexList.Contains("000300.SH"))
                SelectIndexList.Add("000300.SH");//沪深300
            if (this.ckSZCZ.Checked && !SelectIndexList.Contains("399001.SZ"))
                SelectIndexList.Add("399001.SZ");//深证成指
            if (this.ckSZAG.Checked && !SelectIndexList.Contains("000002.SH"))
                SelectIndexList.Add("000002.SH");//上证A股

            return SelectIndexList;
        }


        /// <summary>
        /// 附加指标
        /// </summary>
        /// <param name="hs_SelectedSecus"></param>
        /// <param name="SelectIndexList"></param>
        /// <returns></returns>
        private Hashtable AppendIndexCode(Hashtable hs_SelectedSecus, List<string> SelectIndexList)
        {
            // Adds a display name under each checked index's market code to the table it is given.
            // It skips a code whose bare form is already in SelectIndexList or whose market form
            // is already a key, so Add never meets a duplicate key.
            if (ck_SZZS.Checked && !SelectIndexList.Contains("000001") && !hs_SelectedSecus.ContainsKey("000001.SH"))
                hs_SelectedSecus.Add("000001.SH", "上证指数");//上证综合

            if (ckHS300.Checked && !SelectIndexList.Contains("000300") && !hs_SelectedSecus.ContainsKey("000300.SH"))
                hs_SelectedSecus.Add("000300.SH", "沪深300");//沪深300


            if (ckSZCZ.Checked && !SelectIndexList.Contains("399001") && !hs_SelectedSecus.ContainsKey("399001.SZ"))
                hs_SelectedSecus.Add("399001.SZ", "深证成指");//深证成指

            if (ckSZAG.Checked && !SelectIndexList.Contains("000002") && !hs_SelectedSecus.ContainsKey("000002.SH"))
                hs_SelectedSecus.Add("000002.SH", "上证A股");//上证A股

            return hs_SelectedSecus;
        }

        /// <summary>
        /// Type 1 searches pool 1's code map; any other value searches pool 2's map plus the
        /// checked fixed indices. Each key is cut at its first '.' and compared with SecuCode.
        /// Example: key "000300.SH" matches "000300" and returns ["000300.SH", "沪深300"]. Keys
        /// without '.' are skipped; no match returns two nulls. If two keys share a prefix,
        /// Hashtable order decides which is returned.
        /// </summary>
        private string[] GetSecuInfo(string SecuCode, int Type)
        {
            string[] res = new string[2];
            Hashtable hs_Tmp = new Hashtable();
            if (Type == 1)
            {
                hs_Tmp = securitiesPool1.SecuInfoContainMarket;
            }
            else
            {
                hs_Tmp = AppendIndexCode(securitiesPool2.SecuInfoContainMarket, securitiesPool2.SecuCodeCollection);
            }

            foreach (string key in hs_Tmp.Keys)
            {
                int pointIndex = key.IndexOf('.');
                if (pointIndex > -1)
                {
                    string tmp = key.Substring(0, pointIndex);

                    if (tmp == SecuCode)
                    {
                        res[0] = key;
                        res[1] = hs_Tmp[key].ToString();
                        return res;
                    }
                }
            }

            return res;
        }

        private void ChangeCellFormat(int rows, int columns, string columnName, Worksheet sheet, object[,] ArrayResult)
        {
            Range dateRang = sheet.Range["A1", columnName + "2"];
            dateRang.NumberFormat = @"@";//在第一二行设置为文本格式，在插入证券代码，证券名称时不会显示格式问题

            // Dates start at row 3, below the two header rows; example: 250 rows format A3:A250.
            Range range = sheet.Range["A3", "A" + rows];//读取数据的区域
            range.NumberFormat = "yyyy-MM-dd";//设置报价日期的显示格式
        }

        /// <summary>
        /// 创建美国线
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="ArrayResult">数据源</param>
        /// <param name="_width">图形宽</param>
        /// <param name="_height">图形高</param>
        private void CreateQuoteUSALine(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE,
            ScaleType y_Type, Dictionary<int, string> dicFundCodeIndex, string SecuCode)
        {
            try
            {
                int rows = ArrayResult.GetLength(0);
                int columns = ArrayResult.GetLength(1);

                Range range3 = sheet.Range["A3", "A" + rows];//读取数据的区域
                range3.NumberFormat = "yyyy-MM-dd";//设置报价日期的显示格式
                ChartObjects charts = sheet.ChartObjects(Type.Missing) as ChartObjects;
                ChartObject chartObject = charts.Add(160, 50, _width, _height);
                Chart chart = chartObject.Chart;

                string endColumnName = IFCJJE ? "E" : "D";
                Range range = sheet.Range["A2", string.Format("{0}{1}", endColumnName, rows)];
                chart.SetSourceData(range, XlRowCol.xlColumns);

                for (int i = 0; i < columns; i++)//循环列，设置列的格式
                {
                    string columnName = calcuation.GetColumnName(i + 2);
                    Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                    numRange.NumberFormat = "#,##0.00";
                }

                // For a fund, four decimals are applied to the column at its list position plus
                // this offset; example: position 0 with amount uses GetColumnName(3).
                int startColumnIndex = IFCJJE ? 3 : 2;
                foreach (int key in dicFundCodeIndex.Keys)
                {
                    if (dicFundCodeIndex[key] == SecuCode)
                    {
                        string columnName = calcuation.GetColumnName(key + startColumnIndex);
                        Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                        numRange.NumberFormat = "#,##0.0000";
                    }
                }
                //表格样式－美国线
                chart.ChartType = IFCJJE ? XlChartType.xlStockVHLC : XlChartType.xlStockHLC;
                // With amount, series 1 is the volume bars and series 4 the close; without it,
                // series 3 is the close. Their markers are set to light grey.
                if (IFCJJE)
                {
                    chart.SeriesCollection(1).Border.Color = GetVolColorOle();
                    chart.SeriesCollection(1).Interior.Color = GetVolColorOle();


                    chart.SeriesCollection(4).MarkerBackgroundColor = ColorTranslator.ToOle(Color.LightGray);
                    chart.SeriesCollection(4).MarkerForegroundColor = ColorTranslator.ToOle(Color.LightGray);
                }
                else
                {
                    chart.SeriesCollection(3).MarkerBackgroundColor = ColorTranslator.ToOle(Color.LightGray);
                    chart.SeriesCollection(3).MarkerForegroundColor = ColorTranslator.ToOle(Color.LightGray);
                }

                // Category axis: dates shown as yy-mm-dd, labels turned upward and tick marks
                // inside.
                Axis selection_x = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);  //x轴 
                selection_x.TickLabels.NumberFormat = "yy-mm-dd";

                selection_x.TickLabels.Alignment = (int)Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;  //刻度线水平对齐方式为居中
                selection_x.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward; //刻度线文本排列方向 向上
                selection_x.MajorTickMark = XlTickMark.xlTickMarkInside;//设置主刻度样式-内部
                selection_x.CategoryType = XlCategoryType.xlCategoryScale;

                // A log scale here depends on rbtn_xian being unchecked.
                Axis selection_y = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);  //y轴    主要
                selection_y.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                selection_y.HasMajorGridlines = false;  //没有网格线
                selection_y.MajorTickMark = XlTickMark.xlTickMarkInside;
                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;                  //绘图区的填充色
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;//图表的边框
                chart.ChartArea.Font.Size = 9;
                // The legend is removed because each sheet charts a single security.
                chart.Legend.Delete();
            }
            catch (System.Runtime.InteropServices.COMException cox_ex)
            {
                // COM failures from Excel are logged the same way as other exceptions, and the
                // rest of the chart setup is skipped.
                LogHelper.Error(cox_ex);
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// Builds a candlestick chart from the ChangeTOLZX layout: A2 through E, or F with amount,
        /// read by columns. Formatting matches CreateQuoteUSALine.
        /// </summary>
        private void CreateQuoteKLine(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE,
            ScaleType y_Type, Dictionary<int, string> dicFundCodeIndex, string SecuCode)
        {
            try
            {
                int rows = ArrayResult.GetLength(0);
                int columns = ArrayResult.GetLength(1);

                Range range3 = sheet.Range["A3", "A" + rows];//读取数据的区域
                range3.NumberFormat = "yyyy-MM-dd";//设置报价日期的显示格式
                ChartObjects charts = sheet.ChartObjects(Type.Missing) as ChartObjects;
                ChartObject chartObject = charts.Add(160, 50, _width, _height);
                Chart chart = chartObject.Chart;

                string endColumnName = IFCJJE ? "F" : "E";
                Range range = sheet.Range["A2", string.Format("{0}{1}", endColumnName, rows)];
                chart.SetSourceData(range, XlRowCol.xlColumns);

                for (int i = 0; i < columns; i++)//循环列，设置列的格式
                {
                    string columnName = calcuation.GetColumnName(i + 2);
                    Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                    numRange.NumberFormat = "#,##0.00";
                }

                int startColumnIndex = IFCJJE ? 3 : 2;
                foreach (int key in dicFundCodeIndex.Keys)
                {
                    if (dicFundCodeIndex[key] == SecuCode)
                    {
                        string columnName = calcuation.GetColumnName(key + startColumnIndex);
                        Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                        numRange.NumberFormat = "#,##0.0000";
                    }
                }               

                //表格样式－蜡烛线
                chart.ChartType = IFCJJE ? XlChartType.xlStockVOHLC : XlChartType.xlStockOHLC;
                // With amount the price bars sit in chart group 2 (volume takes group 1). Up bars
                // are red, and down bars green, or light green without amount.
                if (IFCJJE)
                {
                    chart.ChartGroups(2).UpBars.Border.Color = ColorTranslator.ToOle(Color.Red);
                    chart.ChartGroups(2).UpBars.Interior.Color = ColorTranslator.ToOle(Color.Red);
                    chart.ChartGroups(2).DownBars.Border.Color = ColorTranslator.ToOle(Color.Green);
                    chart.ChartGroups(2).DownBars.Interior.Color = ColorTranslator.ToOle(Color.Green);

                    chart.SeriesCollection(1).Border.Color = GetVolColorOle();
                    chart.SeriesCollection(1).Interior.Color = GetVolColorOle();
                }
                else
                {
                    chart.ChartGroups(1).UpBars.Border.Color = ColorTranslator.ToOle(Color.Red);
                    chart.ChartGroups(1).UpBars.Interior.Color = ColorTranslator.ToOle(Color.Red);
                    chart.ChartGroups(1).DownBars.Border.Color = ColorTranslator.ToOle(Color.LightGreen);
                    chart.ChartGroups(1).DownBars.Interior.Color = ColorTranslator.ToOle(Color.LightGreen);
                }

                Axis selection_x = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);  //x轴 
                selection_x.TickLabels.NumberFormat = "yy-mm-dd";
                    
                selection_x.TickLabels.Alignment = (int)Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;  //刻度线水平对齐方式为居中
                selection_x.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward; //刻度线文本排列方向 向上
                selection_x.MajorTickMark = XlTickMark.xlTickMarkInside;//设置主刻度样式-内部
                selection_x.CategoryType = XlCategoryType.xlCategoryScale;

                Axis selection_y = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);  //y轴    主要
                selection_y.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                selection_y.HasMajorGridlines = false;  //没有网格线
                selection_y.MajorTickMark = XlTickMark.xlTickMarkInside;

                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;                  //绘图区的填充色
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;//图表的边框
                chart.ChartArea.Font.Size = 9;
                chart.Legend.Delete();
            }
            catch (System.Runtime.InteropServices.COMException cox_ex)
            {
                LogHelper.Error(cox_ex);
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// 创建趋势线 
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="ArrayResult">数据源</param>
        /// <param name="_width">图形宽</param>
        /// <param name="_height">图形高</param>
        private void CreatQuoteChart(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE, ScaleType y_Type,
            string valueType, Dictionary<int, string> dicFundIndex, string SecuCode)
        {
            try
            {
                int rows = ArrayResult.GetLength(0);//总行数
                int columns = ArrayResult.GetLength(1);//总列数
                
                ChartObjects charts = sheet.ChartObjects(Type.Missing) as ChartObjects;
                ChartObject chartObject = charts.Add(160, 50, _width, _height);
                Chart chart = chartObject.Chart;

                // Range covers the two header rows' second line through the last column and last
                // row, so the row-2 captions become the series names.
                Range range = sheet.Range["A2", string.Format("{0}{1}", calcuation.GetColumnName(columns), rows)];

                for (int i = 0, endColumnIndex = columns; i < endColumnIndex; i++)
                {
                    string columnName = calcuation.GetColumnName(i + 2);
                    Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                    numRange.NumberFormat = "#,##0.00";
                }

                // For a fund, the column at its list position plus 2 gets four decimals instead of
                // two.
                foreach (int key in dicFundIndex.Keys)
                {
                    if (dicFundIndex[key] == SecuCode)
                    {
                        string columnName = calcuation.GetColumnName(key + 2);
                        Range numRange = sheet.Range[string.Format("{0}2", columnName), string.Format("{0}{1}", columnName, rows)];//该列从第2行到最后一行
                        numRange.NumberFormat = "#,##0.0000";
                    }
                }

                
                chart.SetSourceData(range, XlRowCol.xlColumns);//行列数据源
                // The secondary value axis is switched on for the volume series placed on it
                // below.
                chart.set_HasAxis(XlAxisType.xlValue, XlAxisGroup.xlPrimary, true);
                chart.set_HasAxis(XlAxisType.xlValue, XlAxisGroup.xlSecondary, true);

                #region 股价
                chart.SeriesCollection(1).ChartType = XlChartType.xlLine;  //股价曲线
                chart.SeriesCollection(1).Border.Color = GetMainColorOle();

                // An Excel version that does not parse stays 0 and takes the older (<12) hairline
                // path.
                double tmp_ExcelVersion = 0;
                double.TryParse(ExcelGlobals.Application.Version.ToString(),out tmp_ExcelVersion);
                if (tmp_ExcelVersion < 12)
                    chart.SeriesCollection(1).Border.Weight = XlBorderWeight.xlHairline;
                else
                    chart.SeriesCollection(1).Format.Line.Weight = 1.5F;

                // Generated fallback colours, used by GetColorOle when hsColor has no entry for a
                // series.
                List<Color> colorList = calcuation.GetColor(columns - 2, 1.0f, 0.45f);

                // With amount, the last column is volume and is left out of the line loop.
                // Example: 6 columns with amount give length 5, so the loop styles series 2 to 4
                // with colour indexes 1, 1 and 2, and renames series 3 to "YS3".
                int length = IFCJJE ? columns - 1 : columns;
                for (int i = 2; i < length; i++)
                {
                    string series = ArrayResult[0, i].ToString();
                    chart.SeriesCollection(i).ChartType = XlChartType.xlLine;
                    chart.SeriesCollection(i).Border.Color = GetColorOle(i / 2, colorList);//为什么要除以2？ 因为表结果是：交易日，股价，指数1，指数2，交易量。为了设置其他股价的线条颜色，需要除以2计算序号。
                    chart.SeriesCollection(i).Border.Weight = 1.5F;
                    if (tmp_ExcelVersion > 11)
                        chart.SeriesCollection(i).Format.Line.Weight = 1.5F;
                    if (i % 2 != 0)
                        chart.SeriesCollection(i).Name = "YS" + i.ToString();
                }
                #endregion
                #region 成交金额
                // The volume series becomes clustered columns on the secondary axis, with the
                // volume colour from hsColor key "6" or light blue.
                if (IFCJJE)
                {
                    chart.SeriesCollection(length).ChartType = XlChartType.xlColumnClustered;
                    chart.SeriesCollection(length).Border.Color = GetVolColorOle();
                    chart.SeriesCollection(length).Interior.Color = GetVolColorOle();
                    chart.SeriesCollection(length).Name = "成交额(百万)";

                    Series series = (Series)(chart.SeriesCollection(length));
                    series.AxisGroup = XlAxisGroup.xlSecondary;

                    Axis selection_y2 = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);  //y轴    次要
                    selection_y2.MajorTickMark = XlTickMark.xlTickMarkInside;
                    selection_y2.Border.Weight = XlBorderWeight.xlHairline;
                }
                #endregion
                // In price mode every "YS" series is deleted. After a deletion the next series
                // moves into slot i, so i advances only on a kept series. Example: length 5 keeps
                // 2, deletes YS3, then keeps the shifted 3 and 4 and stops. Any exception logs and
                // ends the loop.
                if (valueType == "price")
                {
                    int i = 2;
                    while (i < length)
                    {
                        try
                        {
                            if (chart.SeriesCollection(i).Name.IndexOf("YS") > -1)
                            {
                                chart.SeriesCollection(i).Delete();
                            }
                            else
                            {
                                i++;
                            }

                        }
                        catch (Exception exp)
                        {
                            LogHelper.Error(exp);
                            break;
                        }
                    }
                }
                Axis selection_x = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);  //x轴 
                selection_x.TickLabels.NumberFormat = "yy-mm-dd";

                selection_x.TickLabels.Alignment = (int)Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;  //刻度线水平对齐方式为居中
                selection_x.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward; //刻度线文本排列方向 向上
                selection_x.MajorTickMark = XlTickMark.xlTickMarkInside;//设置主刻度样式-内部
               

                // The primary axis crosses at its minimum and CrossesAt is set to -1000.
                Axis selection_y = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);  //y轴    主要
                selection_y.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                selection_y.HasMajorGridlines = false;  //没有网格线
                selection_y.Crosses = XlAxisCrosses.xlAxisCrossesMinimum;
                selection_y.MajorTickMark = XlTickMark.xlTickMarkInside;
                selection_y.CrossesAt = -1000;

                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;                  //绘图区的填充色
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;//图表的边框
                chart.ChartArea.Font.Size = 9;


                // Unlike the stock charts, the legend stays at the bottom to label the overlays.
                chart.Legend.Position = XlLegendPosition.xlLegendPositionBottom;
            }
            catch(Exception exp)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// Looks the series index up as a string key in hsColor and parses it as an OLE colour. A
        /// missing key or unparsable value is logged and the generated colour at the same index is
        /// used; an index outside colorList then throws from the catch block.
        /// </summary>
        private int GetColorOle(int index, List<Color> colorList)
        {
            try
            {
                return int.Parse(hsColor[index.ToString()].ToString());
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
                return  ColorTranslator.ToOle(colorList[index]);
            }
        }

        /// <summary>
        /// Volume colour comes from hsColor key "6", with light blue when it is missing or invalid.
        /// </summary>
        private int GetVolColorOle()
        {
            try
            {
                return int.Parse(hsColor["6"].ToString());
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
                return ColorTranslator.ToOle(Color.LightBlue);
            }
        }

        /// <summary>
        /// Main price-line colour comes from hsColor key "0", with red when it is missing or
        /// invalid.
        /// </summary>
        private int GetMainColorOle()
        {
            try
            {
                return int.Parse(hsColor["0"].ToString());
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
                return  ColorTranslator.ToOle(Color.Red);
            }
        }

        /// <summary>
        /// Stocks share one colour stored under a fixed descriptive key, red by default. Other
        /// securities are looked up by code, white by default. Values must be Color boxes or the
        /// cast throws.
        /// </summary>
        private Color GetColorFromCustom(string SecuType, string SecuCode)
        {
            if (SecuType == "stock")
                if (hsSecuColors.ContainsKey("股票(如:000001)") && hsSecuColors["股票(如:000001)"] != null)
                    return (Color)hsSecuColors["股票(如:000001)"];
                else
                    return Color.Red;
            else
                if (hsSecuColors.ContainsKey(SecuCode) && hsSecuColors[SecuCode] != null)
                    return (Color)hsSecuColors[SecuCode];
                else
                    return Color.White;

        }

        public void SetCellFormat(Worksheet sheet, string Cell1, string Cell2, string FormatString)
        {
            // The format string is applied as given, for example "yyyy-MM-dd" or "@".
            Range dateRang = sheet.Range[Cell1, Cell2];
            dateRang.NumberFormat = FormatString;
        }

        private double GetBeforeIndexPrice(DataTable dt_Quote, int rowIndex, string columnName)
        {
            double prePrice = 0;
            // Reads the previous row, so rowIndex 0 throws IndexOutOfRangeException; a value that
            // does not parse yields 0.
            double.TryParse(dt_Quote.Rows[rowIndex - 1][columnName].ToString(), out prePrice);
            return prePrice;
        }


        private string[] GetTableName(string[] Array_Code, int StartIndex)
        {
            // Adds a running suffix to each code; example ["A", "B"] with StartIndex 1 gives
            // ["A_1", "B_2"]. The CreateDataRow methods strip this suffix again at the '_'.
            string[] tableName = new string[Array_Code.Length];
            for (int i = 0, length = Array_Code.Length; i < length; i++)
            {
                tableName[i] = Array_Code[i] + "_" + (i + StartIndex);
            }
            return tableName;
        }

        protected void RidioButtonChecked(object sender, EventArgs e)
        {
            RadioButton r_button = (RadioButton)sender;
            // Only the trend style (QSX) allows overlays and percentage export; the two
            // stock-chart styles disable the overlay pool, the index boxes and the percentage
            // button.
            switch (r_button.Name)
            {
                case "rbtn_Series":
                    this.SetButtonEnabled(true);
                    break;
                case "rbtn_LZX":
                    this.SetButtonEnabled(false);
                    break;
                case "rbtn_MGX":
                    this.SetButtonEnabled(false);
                    break;
                default:
                    break;
            }
        }

        private void SetButtonEnabled(bool isEnabled)
        {
            this.securitiesPool2.Enabled = isEnabled;
            this.ck_SZZS.Enabled = isEnabled;
            this.ckSZCZ.Enabled = isEnabled;
            this.ckSZAG.Enabled = isEnabled;
            this.ckHS300.Enabled = isEnabled;
            this.btnImportExcel_Precent.Enabled = isEnabled;
        }

        private void cb_PSFN_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The custom-colour button needs both the custom scheme (index 1) and the trend style.
            // RidioButtonChecked does not call this, so the button updates only when the scheme
            // changes.
            if (cb_PSFN.SelectedIndex == 1 && rbtn_Series.Checked)
            {
                btnCustomColor.Enabled = true;
            }
            else
            {
                btnCustomColor.Enabled = false;
            }
        }

        private void btnCustomColor_Click(object sender, EventArgs e)
        {
            // Gives the current hsColor to CustomColor's static map, shows the dialog modally,
            // then takes back whatever map the dialog leaves there as the new hsColor.
            if (QuotesChart.SelectedIndexCount != 0 && this.securitiesPool1.SecuCodeCollection.Count != 0 && rbtn_Series.Checked)
            {
                CustomColor c = new CustomColor();
                if (hsColor != null)
                    CustomColor.hsColor = hsColor;
                c.ShowDialog();
                hsColor = CustomColor.hsColor;

            }
            else
            {
                MessageBox.Show("请选择股票和指数");
            }
        }

        /// <summary>
        /// Same flow as btnImportExcel_Price_Click, but queues the worker with "rate", which sends
        /// DataType 2 and keeps the "YS" series in the trend chart.
        /// </summary>
        private void btnImportExcel_Precent_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsRightParam())
                {

                    if (cb_PSFN.SelectedIndex == 0)
                    {
                        GalraNix.XmlConfigData.ConfigurationAdd config = GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                        if (config != null)
                        {
                            QuotesChart.hsColor.Clear();
                            ReadColorFromConfig(config);
                        }
                    }
                    ThreadDialogWithProcess tdp = new ThreadDialogWithProcess();//线程框
                    tdp.Text = "正在生成行情图……";
                    ThreadInfoClass tic = new ThreadInfoClass();
                    tic.ShowForm = tdp;
                    tic.Params = "rate";
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CreateQuoteChart), tic);
                    this.Close();

                    tdp.ShowDialog();
                }
            }
            catch (Exception exp) { LogHelper.Error(exp); }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null in this form, so only the base Form disposal runs unless a
            // container is assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer defaults that the logic relies on: trend style, medium size 640×480 with
        /// maximums 800×600, amount checked, SZZS checked, and a disabled logarithmic button.
        /// Checked defaults are set before their CheckedChanged handlers are attached, so no
        /// handler runs during layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.securitiesPool1 = new GaldaLix.ComponentUI.UserControls.SecuritiesPool();
            this.lblSelectedSecuCount = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.control_DateRange1 = new RenreLin.UI.UserControls.Control_DateRange();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCustomColor = new System.Windows.Forms.Button();
            this.cb_PSFN = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.rbtn_duishu = new System.Windows.Forms.RadioButton();
            this.rbtn_xian = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rbtn_image_Max = new System.Windows.Forms.RadioButton();
            this.rbtn_image_small = new System.Windows.Forms.RadioButton();
            this.rbtn_image_custom = new System.Windows.Forms.RadioButton();
            this.rbtn_image_middle = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbtn_Series = new System.Windows.Forms.RadioButton();
            this.rbtn_LZX = new System.Windows.Forms.RadioButton();
            this.rbtn_MGX = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtn_series_day = new System.Windows.Forms.RadioButton();
            this.rbtn_series_month = new System.Windows.Forms.RadioButton();
            this.rbtn_series_week = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtn_qfq = new System.Windows.Forms.RadioButton();
            this.rbtn_bfq = new System.Windows.Forms.RadioButton();
            this.rbtn_hfq = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_ZB = new System.Windows.Forms.ComboBox();
            this.ck_CJJE = new System.Windows.Forms.CheckBox();
            this.ck_JSZB = new System.Windows.Forms.CheckBox();
            this.ck_JX = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.num_Height = new System.Windows.Forms.NumericUpDown();
            this.num_Width = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel_Index = new System.Windows.Forms.Panel();
            this.ck_SZZS = new System.Windows.Forms.CheckBox();
            this.ckSZAG = new System.Windows.Forms.CheckBox();
            this.ckSZCZ = new System.Windows.Forms.CheckBox();
            this.ckHS300 = new System.Windows.Forms.CheckBox();
            this.securitiesPool2 = new GaldaLix.ComponentUI.UserControls.SecuritiesPool();
            this.btnImportExcel_Price = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnImportExcel_Precent = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Width)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.panel_Index.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.securitiesPool1);
            this.groupBox1.Controls.Add(this.lblSelectedSecuCount);
            this.groupBox1.Location = new System.Drawing.Point(5, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(257, 304);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择导出列表";
            // 
            // securitiesPool1
            // 
            this.securitiesPool1.BlockCategoryList = null;
            this.securitiesPool1.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.StockAndFund;
            this.securitiesPool1.Location = new System.Drawing.Point(6, 31);
            this.securitiesPool1.Margin = new System.Windows.Forms.Padding(0);
            this.securitiesPool1.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.None;
            this.securitiesPool1.Name = "securitiesPool1";
            this.securitiesPool1.OpenFlag = false;
            this.securitiesPool1.SecurityForm = null;
            this.securitiesPool1.Size = new System.Drawing.Size(245, 262);
            this.securitiesPool1.TabIndex = 0;
            // 
            // lblSelectedSecuCount
            // 
            this.lblSelectedSecuCount.AutoSize = true;
            this.lblSelectedSecuCount.Location = new System.Drawing.Point(151, 15);
            this.lblSelectedSecuCount.Name = "lblSelectedSecuCount";
            this.lblSelectedSecuCount.Size = new System.Drawing.Size(11, 12);
            this.lblSelectedSecuCount.TabIndex = 0;
            this.lblSelectedSecuCount.Text = "*";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.control_DateRange1);
            this.groupBox2.Location = new System.Drawing.Point(268, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(313, 118);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "选择区段";
            // 
            // control_DateRange1
            // 
            this.control_DateRange1.Combox_Date1_SelectedIndex = 1;
            this.control_DateRange1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.control_DateRange1.Location = new System.Drawing.Point(13, 20);
            this.control_DateRange1.MaxDate = new System.DateTime(((long)(0)));
            this.control_DateRange1.MinimumSize = new System.Drawing.Size(263, 89);
            this.control_DateRange1.Name = "control_DateRange1";
            this.control_DateRange1.rbtnCheckedIndex = 1;
            this.control_DateRange1.Size = new System.Drawing.Size(294, 89);
            this.control_DateRange1.TabIndex = 0;
            this.control_DateRange1.txt_Date2_Value = new System.DateTime(((long)(0)));
            this.control_DateRange1.txt_Date3_1_Value = new System.DateTime(((long)(0)));
            this.control_DateRange1.txt_Date3_2_Value = new System.DateTime(((long)(0)));
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnCustomColor);
            this.groupBox3.Controls.Add(this.cb_PSFN);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.panel7);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.panel6);
            this.groupBox3.Controls.Add(this.panel4);
            this.groupBox3.Controls.Add(this.panel3);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.cb_ZB);
            this.groupBox3.Controls.Add(this.ck_CJJE);
            this.groupBox3.Controls.Add(this.ck_JSZB);
            this.groupBox3.Controls.Add(this.ck_JX);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.num_Height);
            this.groupBox3.Controls.Add(this.num_Width);
            this.groupBox3.Location = new System.Drawing.Point(269, 133);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(312, 399);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "导出类型";
            // 
            // btnCustomColor
            // 
            this.btnCustomColor.Enabled = false;
            this.btnCustomColor.Location = new System.Drawing.Point(193, 357);
            this.btnCustomColor.Name = "btnCustomColor";
            this.btnCustomColor.Size = new System.Drawing.Size(75, 23);
            this.btnCustomColor.TabIndex = 44;
            this.btnCustomColor.Text = "自定义";
            this.btnCustomColor.UseVisualStyleBackColor = true;
            this.btnCustomColor.Click += new System.EventHandler(this.btnCustomColor_Click);
            // 
            // cb_PSFN
            // 
            this.cb_PSFN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_PSFN.FormattingEnabled = true;
            this.cb_PSFN.Items.AddRange(new object[] {
            "云帆方案",
            "自定义"});
            this.cb_PSFN.Location = new System.Drawing.Point(64, 358);
            this.cb_PSFN.Name = "cb_PSFN";
            this.cb_PSFN.Size = new System.Drawing.Size(121, 20);
            this.cb_PSFN.TabIndex = 43;
            this.cb_PSFN.SelectedIndexChanged += new System.EventHandler(this.cb_PSFN_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(13, 343);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 42;
            this.label15.Text = "配色方案";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label16.Location = new System.Drawing.Point(41, 337);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(257, 12);
            this.label16.TabIndex = 41;
            this.label16.Text = "__________________________________________";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.rbtn_duishu);
            this.panel7.Controls.Add(this.rbtn_xian);
            this.panel7.Location = new System.Drawing.Point(62, 305);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(200, 27);
            this.panel7.TabIndex = 40;
            // 
            // rbtn_duishu
            // 
            this.rbtn_duishu.AutoSize = true;
            this.rbtn_duishu.Enabled = false;
            this.rbtn_duishu.Location = new System.Drawing.Point(81, 7);
            this.rbtn_duishu.Name = "rbtn_duishu";
            this.rbtn_duishu.Size = new System.Drawing.Size(71, 16);
            this.rbtn_duishu.TabIndex = 40;
            this.rbtn_duishu.Text = "对数坐标";
            this.rbtn_duishu.UseVisualStyleBackColor = true;
            // 
            // rbtn_xian
            // 
            this.rbtn_xian.AutoSize = true;
            this.rbtn_xian.Checked = true;
            this.rbtn_xian.Location = new System.Drawing.Point(4, 7);
            this.rbtn_xian.Name = "rbtn_xian";
            this.rbtn_xian.Size = new System.Drawing.Size(71, 16);
            this.rbtn_xian.TabIndex = 39;
            this.rbtn_xian.TabStop = true;
            this.rbtn_xian.Text = "线性坐标";
            this.rbtn_xian.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 295);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 38;
            this.label1.Text = "坐标系";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label14.Location = new System.Drawing.Point(41, 290);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(257, 12);
            this.label14.TabIndex = 37;
            this.label14.Text = "__________________________________________";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rbtn_image_Max);
            this.panel6.Controls.Add(this.rbtn_image_small);
            this.panel6.Controls.Add(this.rbtn_image_custom);
            this.panel6.Controls.Add(this.rbtn_image_middle);
            this.panel6.Location = new System.Drawing.Point(61, 149);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(115, 47);
            this.panel6.TabIndex = 36;
            // 
            // rbtn_image_Max
            // 
            this.rbtn_image_Max.AutoSize = true;
            this.rbtn_image_Max.Location = new System.Drawing.Point(3, 3);
            this.rbtn_image_Max.Name = "rbtn_image_Max";
            this.rbtn_image_Max.Size = new System.Drawing.Size(35, 16);
            this.rbtn_image_Max.TabIndex = 5;
            this.rbtn_image_Max.Text = "大";
            this.rbtn_image_Max.UseVisualStyleBackColor = true;
            this.rbtn_image_Max.CheckedChanged += new System.EventHandler(this.ImportImageSizeChange);
            // 
            // rbtn_image_small
            // 
            this.rbtn_image_small.AutoSize = true;
            this.rbtn_image_small.Location = new System.Drawing.Point(53, 3);
            this.rbtn_image_small.Name = "rbtn_image_small";
            this.rbtn_image_small.Size = new System.Drawing.Size(35, 16);
            this.rbtn_image_small.TabIndex = 3;
            this.rbtn_image_small.Text = "小";
            this.rbtn_image_small.UseVisualStyleBackColor = true;
            this.rbtn_image_small.CheckedChanged += new System.EventHandler(this.ImportImageSizeChange);
            // 
            // rbtn_image_custom
            // 
            this.rbtn_image_custom.AutoSize = true;
            this.rbtn_image_custom.Location = new System.Drawing.Point(53, 25);
            this.rbtn_image_custom.Name = "rbtn_image_custom";
            this.rbtn_image_custom.Size = new System.Drawing.Size(59, 16);
            this.rbtn_image_custom.TabIndex = 4;
            this.rbtn_image_custom.Text = "自定义";
            this.rbtn_image_custom.UseVisualStyleBackColor = true;
            this.rbtn_image_custom.CheckedChanged += new System.EventHandler(this.ImportImageSizeChange);
            // 
            // rbtn_image_middle
            // 
            this.rbtn_image_middle.AutoSize = true;
            this.rbtn_image_middle.Checked = true;
            this.rbtn_image_middle.Location = new System.Drawing.Point(3, 25);
            this.rbtn_image_middle.Name = "rbtn_image_middle";
            this.rbtn_image_middle.Size = new System.Drawing.Size(35, 16);
            this.rbtn_image_middle.TabIndex = 6;
            this.rbtn_image_middle.TabStop = true;
            this.rbtn_image_middle.Text = "中";
            this.rbtn_image_middle.UseVisualStyleBackColor = true;
            this.rbtn_image_middle.CheckedChanged += new System.EventHandler(this.ImportImageSizeChange);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbtn_Series);
            this.panel4.Controls.Add(this.rbtn_LZX);
            this.panel4.Controls.Add(this.rbtn_MGX);
            this.panel4.Location = new System.Drawing.Point(59, 37);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 25);
            this.panel4.TabIndex = 35;
            // 
            // rbtn_Series
            // 
            this.rbtn_Series.AutoSize = true;
            this.rbtn_Series.Checked = true;
            this.rbtn_Series.Location = new System.Drawing.Point(3, 3);
            this.rbtn_Series.Name = "rbtn_Series";
            this.rbtn_Series.Size = new System.Drawing.Size(59, 16);
            this.rbtn_Series.TabIndex = 0;
            this.rbtn_Series.TabStop = true;
            this.rbtn_Series.Text = "趋势线";
            this.rbtn_Series.UseVisualStyleBackColor = true;
            this.rbtn_Series.CheckedChanged += new System.EventHandler(this.RidioButtonChecked);
            // 
            // rbtn_LZX
            // 
            this.rbtn_LZX.AutoSize = true;
            this.rbtn_LZX.Location = new System.Drawing.Point(69, 3);
            this.rbtn_LZX.Name = "rbtn_LZX";
            this.rbtn_LZX.Size = new System.Drawing.Size(59, 16);
            this.rbtn_LZX.TabIndex = 1;
            this.rbtn_LZX.Text = "蜡烛线";
            this.rbtn_LZX.UseVisualStyleBackColor = true;
            this.rbtn_LZX.CheckedChanged += new System.EventHandler(this.RidioButtonChecked);
            // 
            // rbtn_MGX
            // 
            this.rbtn_MGX.AutoSize = true;
            this.rbtn_MGX.Location = new System.Drawing.Point(134, 3);
            this.rbtn_MGX.Name = "rbtn_MGX";
            this.rbtn_MGX.Size = new System.Drawing.Size(59, 16);
            this.rbtn_MGX.TabIndex = 2;
            this.rbtn_MGX.Text = "美国线";
            this.rbtn_MGX.UseVisualStyleBackColor = true;
            this.rbtn_MGX.CheckedChanged += new System.EventHandler(this.RidioButtonChecked);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtn_series_day);
            this.panel3.Controls.Add(this.rbtn_series_month);
            this.panel3.Controls.Add(this.rbtn_series_week);
            this.panel3.Location = new System.Drawing.Point(62, 217);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(222, 25);
            this.panel3.TabIndex = 34;
            // 
            // rbtn_series_day
            // 
            this.rbtn_series_day.AutoSize = true;
            this.rbtn_series_day.Checked = true;
            this.rbtn_series_day.Location = new System.Drawing.Point(3, 3);
            this.rbtn_series_day.Name = "rbtn_series_day";
            this.rbtn_series_day.Size = new System.Drawing.Size(47, 16);
            this.rbtn_series_day.TabIndex = 11;
            this.rbtn_series_day.TabStop = true;
            this.rbtn_series_day.Text = "日线";
            this.rbtn_series_day.UseVisualStyleBackColor = true;
            // 
            // rbtn_series_month
            // 
            this.rbtn_series_month.AutoSize = true;
            this.rbtn_series_month.Location = new System.Drawing.Point(126, 3);
            this.rbtn_series_month.Name = "rbtn_series_month";
            this.rbtn_series_month.Size = new System.Drawing.Size(47, 16);
            this.rbtn_series_month.TabIndex = 13;
            this.rbtn_series_month.Text = "月线";
            this.rbtn_series_month.UseVisualStyleBackColor = true;
            // 
            // rbtn_series_week
            // 
            this.rbtn_series_week.AutoSize = true;
            this.rbtn_series_week.Location = new System.Drawing.Point(64, 3);
            this.rbtn_series_week.Name = "rbtn_series_week";
            this.rbtn_series_week.Size = new System.Drawing.Size(47, 16);
            this.rbtn_series_week.TabIndex = 12;
            this.rbtn_series_week.Text = "周线";
            this.rbtn_series_week.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtn_qfq);
            this.panel2.Controls.Add(this.rbtn_bfq);
            this.panel2.Controls.Add(this.rbtn_hfq);
            this.panel2.Location = new System.Drawing.Point(62, 262);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 24);
            this.panel2.TabIndex = 33;
            // 
            // rbtn_qfq
            // 
            this.rbtn_qfq.AutoSize = true;
            this.rbtn_qfq.Location = new System.Drawing.Point(68, 3);
            this.rbtn_qfq.Name = "rbtn_qfq";
            this.rbtn_qfq.Size = new System.Drawing.Size(59, 16);
            this.rbtn_qfq.TabIndex = 14;
            this.rbtn_qfq.Text = "前复权";
            this.rbtn_qfq.UseVisualStyleBackColor = true;
            // 
            // rbtn_bfq
            // 
            this.rbtn_bfq.AutoSize = true;
            this.rbtn_bfq.Checked = true;
            this.rbtn_bfq.Location = new System.Drawing.Point(1, 3);
            this.rbtn_bfq.Name = "rbtn_bfq";
            this.rbtn_bfq.Size = new System.Drawing.Size(59, 16);
            this.rbtn_bfq.TabIndex = 16;
            this.rbtn_bfq.TabStop = true;
            this.rbtn_bfq.Text = "不复权";
            this.rbtn_bfq.UseVisualStyleBackColor = true;
            // 
            // rbtn_hfq
            // 
            this.rbtn_hfq.AutoSize = true;
            this.rbtn_hfq.Location = new System.Drawing.Point(137, 3);
            this.rbtn_hfq.Name = "rbtn_hfq";
            this.rbtn_hfq.Size = new System.Drawing.Size(59, 16);
            this.rbtn_hfq.TabIndex = 15;
            this.rbtn_hfq.Text = "后复权";
            this.rbtn_hfq.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 252);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 30;
            this.label12.Text = "复权";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label13.Location = new System.Drawing.Point(41, 247);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(257, 12);
            this.label13.TabIndex = 29;
            this.label13.Text = "__________________________________________";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(13, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 28;
            this.label10.Text = "周期";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label11.Location = new System.Drawing.Point(43, 201);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(257, 12);
            this.label11.TabIndex = 27;
            this.label11.Text = "__________________________________________";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 135);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 26;
            this.label8.Text = "图形大小";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label9.Location = new System.Drawing.Point(56, 130);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(245, 12);
            this.label9.TabIndex = 25;
            this.label9.Text = "________________________________________";
            // 
            // cb_ZB
            // 
            this.cb_ZB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ZB.Enabled = false;
            this.cb_ZB.FormattingEnabled = true;
            this.cb_ZB.Items.AddRange(new object[] {
            "MACD"});
            this.cb_ZB.Location = new System.Drawing.Point(171, 104);
            this.cb_ZB.Name = "cb_ZB";
            this.cb_ZB.Size = new System.Drawing.Size(87, 20);
            this.cb_ZB.TabIndex = 24;
            // 
            // ck_CJJE
            // 
            this.ck_CJJE.AutoSize = true;
            this.ck_CJJE.Checked = true;
            this.ck_CJJE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck_CJJE.Location = new System.Drawing.Point(62, 106);
            this.ck_CJJE.Name = "ck_CJJE";
            this.ck_CJJE.Size = new System.Drawing.Size(72, 16);
            this.ck_CJJE.TabIndex = 23;
            this.ck_CJJE.Text = "成交金额";
            this.ck_CJJE.UseVisualStyleBackColor = true;
            // 
            // ck_JSZB
            // 
            this.ck_JSZB.AutoSize = true;
            this.ck_JSZB.Enabled = false;
            this.ck_JSZB.Location = new System.Drawing.Point(171, 85);
            this.ck_JSZB.Name = "ck_JSZB";
            this.ck_JSZB.Size = new System.Drawing.Size(72, 16);
            this.ck_JSZB.TabIndex = 22;
            this.ck_JSZB.Text = "技术指标";
            this.ck_JSZB.UseVisualStyleBackColor = true;
            // 
            // ck_JX
            // 
            this.ck_JX.AutoSize = true;
            this.ck_JX.Enabled = false;
            this.ck_JX.Location = new System.Drawing.Point(62, 86);
            this.ck_JX.Name = "ck_JX";
            this.ck_JX.Size = new System.Drawing.Size(48, 16);
            this.ck_JX.TabIndex = 21;
            this.ck_JX.Text = "均线";
            this.ck_JX.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 71);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 20;
            this.label6.Text = "显示内容";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label7.Location = new System.Drawing.Point(54, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(245, 12);
            this.label7.TabIndex = 19;
            this.label7.Text = "________________________________________";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = "主图类型";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label4.Location = new System.Drawing.Point(62, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(239, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "_______________________________________";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(182, 177);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "高";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(182, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "宽";
            // 
            // num_Height
            // 
            this.num_Height.Enabled = false;
            this.num_Height.Location = new System.Drawing.Point(205, 173);
            this.num_Height.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.num_Height.Name = "num_Height";
            this.num_Height.Size = new System.Drawing.Size(69, 21);
            this.num_Height.TabIndex = 8;
            this.num_Height.Value = new decimal(new int[] {
            480,
            0,
            0,
            0});
            // 
            // num_Width
            // 
            this.num_Width.Enabled = false;
            this.num_Width.Location = new System.Drawing.Point(205, 151);
            this.num_Width.Maximum = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.num_Width.Name = "num_Width";
            this.num_Width.Size = new System.Drawing.Size(69, 21);
            this.num_Width.TabIndex = 7;
            this.num_Width.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel_Index);
            this.groupBox4.Controls.Add(this.securitiesPool2);
            this.groupBox4.Location = new System.Drawing.Point(5, 324);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(257, 252);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "叠加";
            // 
            // panel_Index
            // 
            this.panel_Index.Controls.Add(this.ck_SZZS);
            this.panel_Index.Controls.Add(this.ckSZAG);
            this.panel_Index.Controls.Add(this.ckSZCZ);
            this.panel_Index.Controls.Add(this.ckHS300);
            this.panel_Index.Location = new System.Drawing.Point(6, 14);
            this.panel_Index.Name = "panel_Index";
            this.panel_Index.Size = new System.Drawing.Size(240, 47);
            this.panel_Index.TabIndex = 6;
            // 
            // ck_SZZS
            // 
            this.ck_SZZS.AutoSize = true;
            this.ck_SZZS.Checked = true;
            this.ck_SZZS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck_SZZS.Location = new System.Drawing.Point(3, 8);
            this.ck_SZZS.Margin = new System.Windows.Forms.Padding(0);
            this.ck_SZZS.Name = "ck_SZZS";
            this.ck_SZZS.Size = new System.Drawing.Size(120, 16);
            this.ck_SZZS.TabIndex = 0;
            this.ck_SZZS.Text = "叠加上证综合指数";
            this.ck_SZZS.UseVisualStyleBackColor = true;
            this.ck_SZZS.CheckedChanged += new System.EventHandler(this.IndexCheckboxChecked);
            // 
            // ckSZAG
            // 
            this.ckSZAG.AutoSize = true;
            this.ckSZAG.Location = new System.Drawing.Point(124, 8);
            this.ckSZAG.Name = "ckSZAG";
            this.ckSZAG.Size = new System.Drawing.Size(114, 16);
            this.ckSZAG.TabIndex = 2;
            this.ckSZAG.Text = "叠加上证A股指数";
            this.ckSZAG.UseVisualStyleBackColor = true;
            this.ckSZAG.CheckedChanged += new System.EventHandler(this.IndexCheckboxChecked);
            // 
            // ckSZCZ
            // 
            this.ckSZCZ.AutoSize = true;
            this.ckSZCZ.Location = new System.Drawing.Point(3, 31);
            this.ckSZCZ.Name = "ckSZCZ";
            this.ckSZCZ.Size = new System.Drawing.Size(120, 16);
            this.ckSZCZ.TabIndex = 1;
            this.ckSZCZ.Text = "叠加深证成分指数";
            this.ckSZCZ.UseVisualStyleBackColor = true;
            this.ckSZCZ.CheckedChanged += new System.EventHandler(this.IndexCheckboxChecked);
            // 
            // ckHS300
            // 
            this.ckHS300.AutoSize = true;
            this.ckHS300.Location = new System.Drawing.Point(124, 28);
            this.ckHS300.Name = "ckHS300";
            this.ckHS300.Size = new System.Drawing.Size(114, 16);
            this.ckHS300.TabIndex = 3;
            this.ckHS300.Text = "叠加沪深300指数";
            this.ckHS300.UseVisualStyleBackColor = true;
            this.ckHS300.CheckedChanged += new System.EventHandler(this.IndexCheckboxChecked);
            // 
            // securitiesPool2
            // 
            this.securitiesPool2.BlockCategoryList = null;
            this.securitiesPool2.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.Index;
            this.securitiesPool2.Location = new System.Drawing.Point(0, 64);
            this.securitiesPool2.Margin = new System.Windows.Forms.Padding(0);
            this.securitiesPool2.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.None;
            this.securitiesPool2.Name = "securitiesPool2";
            this.securitiesPool2.OpenFlag = false;
            this.securitiesPool2.SecurityForm = null;
            this.securitiesPool2.Size = new System.Drawing.Size(251, 183);
            this.securitiesPool2.TabIndex = 4;
            // 
            // btnImportExcel_Price
            // 
            this.btnImportExcel_Price.Location = new System.Drawing.Point(269, 538);
            this.btnImportExcel_Price.Name = "btnImportExcel_Price";
            this.btnImportExcel_Price.Size = new System.Drawing.Size(93, 32);
            this.btnImportExcel_Price.TabIndex = 4;
            this.btnImportExcel_Price.Text = "导出(价格)";
            this.btnImportExcel_Price.UseVisualStyleBackColor = true;
            this.btnImportExcel_Price.Click += new System.EventHandler(this.btnImportExcel_Price_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(487, 538);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(93, 32);
            this.button2.TabIndex = 5;
            this.button2.Text = "返  回";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnImportExcel_Precent
            // 
            this.btnImportExcel_Precent.Location = new System.Drawing.Point(378, 538);
            this.btnImportExcel_Precent.Name = "btnImportExcel_Precent";
            this.btnImportExcel_Precent.Size = new System.Drawing.Size(93, 32);
            this.btnImportExcel_Precent.TabIndex = 6;
            this.btnImportExcel_Precent.Text = "导出(百分比)";
            this.btnImportExcel_Precent.UseVisualStyleBackColor = true;
            this.btnImportExcel_Precent.Click += new System.EventHandler(this.btnImportExcel_Precent_Click);
            // 
            // QuotesChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 583);
            this.Controls.Add(this.btnImportExcel_Precent);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnImportExcel_Price);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(609, 621);
            this.MinimizeBox = false;
            this.Name = "QuotesChart";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "行情图";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuotesChart_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Width)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.panel_Index.ResumeLayout(false);
            this.panel_Index.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Checked by Dispose; never assigned in this form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblSelectedSecuCount;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnImportExcel_Price;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox ckHS300;
        private System.Windows.Forms.CheckBox ckSZAG;
        private System.Windows.Forms.CheckBox ckSZCZ;
        private System.Windows.Forms.CheckBox ck_SZZS;
        private System.Windows.Forms.RadioButton rbtn_MGX;
        private System.Windows.Forms.RadioButton rbtn_LZX;
        private System.Windows.Forms.RadioButton rbtn_Series;
        private System.Windows.Forms.RadioButton rbtn_image_middle;
        private System.Windows.Forms.RadioButton rbtn_image_Max;
        private System.Windows.Forms.RadioButton rbtn_image_custom;
        private System.Windows.Forms.RadioButton rbtn_image_small;
        private System.Windows.Forms.NumericUpDown num_Width;
        private System.Windows.Forms.NumericUpDown num_Height;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbtn_series_month;
        private System.Windows.Forms.RadioButton rbtn_series_week;
        private System.Windows.Forms.RadioButton rbtn_series_day;
        private System.Windows.Forms.RadioButton rbtn_hfq;
        private System.Windows.Forms.RadioButton rbtn_qfq;
        private System.Windows.Forms.RadioButton rbtn_bfq;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Drives both the amount column in the query result layout and the volume series in every
        /// chart builder.
        /// </summary>
        private System.Windows.Forms.CheckBox ck_CJJE;
        private System.Windows.Forms.CheckBox ck_JSZB;
        private System.Windows.Forms.CheckBox ck_JX;
        private System.Windows.Forms.ComboBox cb_ZB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Main security list (stocks and funds, up to 10); its code collections feed the query
        /// script and GetSecuInfo type 1.
        /// </summary>
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool securitiesPool1;
        /// <summary>
        /// Overlay list (up to MaxIndexCount minus checked boxes); disabled for the stock-chart
        /// styles.
        /// </summary>
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool securitiesPool2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.RadioButton rbtn_xian;
        private System.Windows.Forms.RadioButton rbtn_duishu;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Index 0 reloads the system colour scheme on export; index 1 uses hsColor as left by the
        /// custom-colour dialog.
        /// </summary>
        private System.Windows.Forms.ComboBox cb_PSFN;
        private System.Windows.Forms.Button btnCustomColor;
        private System.Windows.Forms.Panel panel_Index;
        private System.Windows.Forms.Button btnImportExcel_Precent;
        /// <summary>
        /// Supplies BeginDate and EndDate, written into the script as yyyy-MM-dd.
        /// </summary>
        private RenreLin.UI.UserControls.Control_DateRange control_DateRange1;
    }
}
