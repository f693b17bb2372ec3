/*
 * Collects a set of securities, up to five overlay indices, a date range and chart options, then
 * writes one Excel worksheet with a trend, candle or bar-line chart for each security. An export
 * button validates the inputs and refreshes the colour table. It then queues
 * CreateQuoteChart(object) on the thread pool and blocks on a modal progress dialog until the
 * worker ends it. The worker builds a multi-line query command from the controls and runs it. It
 * reshapes each result table into a positional array and sends it to the chart builder for the
 * chart-type string "QSX", "LZX" or "MGX". The overlay limit is kept by two parts working
 * together: the checkbox handler and the second pool's MaxNumber. Line colours come from the
 * static hsColor table, which is shared with the CustomColor dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Text;
using Microsoft.Office.Interop.Excel;
using LanraVel;
using GaldaLix.ComponentUI.Assist;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using RenreLin.Utils;
using GalraNix.Globals;
using GaldaLix.ComponentUI.UserControls;
using System.Drawing;
using GalraNix;
using DataTable = System.Data.DataTable;
using CheckBox = System.Windows.Forms.CheckBox;
using ListBox = System.Windows.Forms.ListBox;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// A fixed-size tool window whose controls are all created in InitializeComponent. Every method
    /// below reads those controls by field name, including methods that run on the pool thread
    /// during an export.
    /// </summary>
    public class QuotesChart : Form
    {
        /// <summary>
        /// These static fields are shared by every instance. SecuIndexChecked and
        /// IndexCheckboxChecked keep SelectedIndexCount equal to the total number of overlay
        /// indices.
        /// </summary>
        public static int SelectedIndexCount = 1;
        /// <summary>
        /// The overlay limit counts pool entries and ticked built-in boxes together.
        /// SelectedIndexCount starts at 1 because the designer ticks ck_SZZS before attaching its
        /// CheckedChanged handler, so no recount runs while the form loads.
        /// </summary>
        public static int MaxIndexCount = 5;
        /// <summary>
        /// This static table is cleared each time a form is constructed.
        /// </summary>
        public static Hashtable hsSecuColors = new Hashtable();
        /// <summary>
        /// This CommonCalculation instance handles every conversion and helper call in the file.
        /// That covers DataTable-to-array conversion, Excel column letters, string-to-double
        /// parsing and the fallback colour palette.
        /// </summary>
        CommonCalculation calcuation = new CommonCalculation("QuotesChart");
        CommonCalculation calculation = new CommonCalculation("QuotesChart");
        /// <summary>
        /// The single form handed out by InstanceQuotesChart. A reference to a disposed form is
        /// replaced on the next request.
        /// </summary>
        private static QuotesChart _quotesChart;
        /// <summary>
        /// This table is static and shared with the CustomColor dialog. Keys are index strings, and
        /// values are OLE colour integers stored as strings.
        /// </summary>
        private static Hashtable hsColor;
        /// <summary>
        /// 
        /// </summary>
        public QuotesChart()
        {
            // InitializeComponent must run before anything else here, because every following line
            // touches a designer control. It also attaches the CheckedChanged and Click handlers.
            InitializeComponent();
            // cb_ZB holds one item. Index 0 of cb_PSFN is the default colour scheme, so the
            // custom-colour button starts disabled.
            cb_ZB.SelectedIndex = 0;
            cb_PSFN.SelectedIndex = 0;
            // Replaces the designer placeholder "*" with a zero count.
            // spSecuPool_ListBoxItemChangedHandler rewrites the label whenever the export pool's
            // list changes.
            lblSelectedSecuCount.Text = "已选[0]";
            // Colours keyed by security must not carry over from an earlier instance.
            hsSecuColors.Clear();
            securitiesPool1.HideButton(true, true, false, false);
            // The two pools get HideButton flag sets that differ only in the first argument.
            securitiesPool2.HideButton(false, true, false, false);
            // The export pool is capped at 10 securities. The overlay pool starts at the index
            // maximum, and ticking built-in indices lowers it.
            securitiesPool1.IsMaxNumber = true;
            securitiesPool1.MaxNumber = 10;
            securitiesPool2.IsMaxNumber = true;
            securitiesPool2.MaxNumber = MaxIndexCount;
            //委托
            securitiesPool1.ListBoxItemChangedHandler += new EventHandler(spSecuPool_ListBoxItemChangedHandler);
            // Any change to the overlay pool's list recounts the total and recomputes the pool's
            // cap through SecuIndexChecked.
            securitiesPool2.ListBoxItemChangedHandler += new EventHandler(securitiesPool2_ListBoxItemChangedHandler);

            #region//自选股
            // The export pool offers system and personal blocks. The overlay pool below offers
            // custom blocks as well.
            System.Collections.Generic.List<EBlockCategory> list1 = new System.Collections.Generic.List<EBlockCategory>();
            list1.Add(EBlockCategory.System);
            list1.Add(EBlockCategory.Personal);
            securitiesPool1.BlockCategoryList = list1;

            //清除板块 再添加2种板块   股票+基金+板块选择 自选股板块+系统板块
            System.Collections.Generic.List<EBlockCategory> list = new System.Collections.Generic.List<EBlockCategory>();
            list.Add(EBlockCategory.System);
            list.Add(EBlockCategory.Personal);
            list.Add(EBlockCategory.Custom);
            securitiesPool2.BlockCategoryList = list;

            #endregion

            // This reloads the static colour table on every construction. A fresh instance
            // therefore starts from the saved custom scheme or the system scheme, not from a table
            // edited in an earlier instance.
            InstanceCustomColorList();
        }

        /// <summary>
        /// 初始化用户自己设置的颜色
        /// </summary>
        private void InstanceCustomColorList()
        {

            // A failure in the settings store or in reading the value is logged. hsColor then
            // keeps whatever entries were added before the exception.
            try
            {
                // Creating the table before any configuration access keeps hsColor non-null even
                // if the lookup throws. IsRightParam and the colour getters both rely on that when
                // they read it.
                hsColor = new Hashtable();
                // A user-saved scheme takes precedence over the system scheme. If neither exists,
                // hsColor stays empty and the colour getters use their built-in fallbacks.
                ConfigurationAdd customConfig = OfficeSettingsOperator.DefaultInstance.GetConfiguration("Custom_QuoteChartColor");
                if (customConfig == null)
                {
                    customConfig = OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                }
                if (customConfig != null)
                {
                    ReadColorFromConfig(customConfig);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 从配置中读取颜色 格式为 序号:颜色|序号:颜色
        /// </summary>
        /// <param name="config">颜色配置</param>
        private void ReadColorFromConfig(ConfigurationAdd config)
        {
            // The configuration value has the form "index:colour|index:colour". For example,
            // "0:255|6:16711680" stores "255" under "0" and "16711680" under "6".
            string[] colorItems = config.Value.Split(new char[] { '|' });
            // An empty configuration value splits into a single empty piece. That piece has no ':'
            // and adds nothing, so hsColor stays empty.
            for (int i = 0, length = colorItems.Length; i < length; i++)
            {
                string[] colorPair = colorItems[i].Split(new char[] { ':' });
                // Pieces without a ':' are skipped, and the first entry for an index wins. Text
                // after a second ':' is ignored.
                if (colorPair.Length > 1 && !hsColor.ContainsKey(colorPair[0]))
                {
                    // Keys and values are stored as strings. GetColorOle, GetVolColorOle and
                    // GetMainColorOle run int.Parse only when a series is drawn, so a malformed
                    // colour is discovered at export time and replaced by that getter's fallback.
                    hsColor.Add(colorPair[0], colorPair[1]);
                }
            }
        }


        /// <summary>
        /// 取得行情图窗体实例
        /// </summary>
        /// <returns></returns>
        public static QuotesChart InstanceQuotesChart()
        {
            // A new form is built only when none exists or the previous one was disposed. Closing
            // never disposes it (see FormClosing).
            if (_quotesChart == null || _quotesChart.IsDisposed)
            {
                // Building a fresh form clears hsSecuColors and replaces hsColor, so both statics
                // change whenever this branch runs.
                _quotesChart = new QuotesChart();
            }

            return _quotesChart;
        }

        /// <summary>
        /// 指数叠加  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void securitiesPool2_ListBoxItemChangedHandler(object sender, EventArgs e)
        {
            // The argument is the static field itself. SecuIndexChecked assigns SelectedIndexCount
            // directly, so the result lands in the same variable either way.
            SecuIndexChecked(ref SelectedIndexCount);
        }

        /// <summary>
        /// The total is recomputed from scratch on every call instead of adjusted, so repeated
        /// calls give the same result. Example: 2 indices in the overlay pool with ck_SZZS and
        /// ckHS300 ticked gives SelectedIndexCount 4 and a pool cap of 3.
        /// </summary>
        protected void SecuIndexChecked(ref int _selectedIndexcount)
        {
            // The total counts the indices chosen in the overlay pool plus each ticked built-in
            // index checkbox.
            SelectedIndexCount = securitiesPool2.SecuCodeCollection.Count;
            // Each of the four built-in boxes adds one when ticked, so indexCount ranges from 0 to
            // 4.
            int indexCount = 0;
            if (ck_SZZS.Checked == true)
            {
                indexCount += 1;
            }
            if (ckSZCZ.Checked == true)
            {
                indexCount += 1;
            }

            if (ckSZAG.Checked == true)
            {
                indexCount += 1;
            }

            if (ckHS300.Checked == true)
            {
                indexCount += 1;
            }
            SelectedIndexCount = SelectedIndexCount + indexCount;
            // The pool's cap shrinks by the number of ticked built-in indices, so pool entries
            // plus ticked boxes stay within MaxIndexCount. For example, with 2 boxes ticked the
            // pool accepts at most 3.
            securitiesPool2.MaxNumber = MaxIndexCount - indexCount;
        }

        /// <summary>
        /// 叠加指数选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IndexCheckboxChecked(object sender, EventArgs e)
        {
            // The recount runs first so the limit test sees the box state after this click.
            // Unticking only lowers the total, so only a tick can reach the branch below.
            SecuIndexChecked(ref SelectedIndexCount);
            // When the total exceeds MaxIndexCount (5), the checkbox that was just ticked is
            // reverted.
            if (SelectedIndexCount > MaxIndexCount)
            {
                ((CheckBox)sender).Checked = false;
                // Unchecking the sender raises CheckedChanged again, which recounts and resets
                // MaxNumber. This line runs after that, so its cap equals the pool's current count
                // and no further index can be added to the pool.
                securitiesPool2.MaxNumber = securitiesPool2.SecuCodeCollection.Count;
                // The limit in the message is a literal, so it does not follow a change to
                // MaxIndexCount.
                MessageBox.Show("最多叠加5只指数");
                // Returning leaves the box unticked and the pool cap at the pool's current size.
                return;
            }
        }

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Close goes through QuotesChart_FormClosing. When the form is not modal, it is hidden
            // and kept for reuse.
            this.Close();
        }

        /// <summary>
        /// 证券池   ListBoxItemChanged 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spSecuPool_ListBoxItemChangedHandler(object sender, EventArgs e)
        {
            // The label shows the number of items in the export pool's list box.
            lblSelectedSecuCount.Text = string.Format("已选[{0}]", ((ListBox)sender).Items.Count);
        }

        /// <summary>
        /// Form 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotesChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is only hidden. The instance stays alive with its
            // selections for the next InstanceQuotesChart call, and its controls stay readable by
            // the worker thread started on export. A modal one (the ribbon's ShowDialog) is only
            // hidden by closing anyway; cancelling it left Excel disabled under mono once the
            // progress dialog had run.
            if (Modal) return;
            // With the close cancelled, IsDisposed stays false, so InstanceQuotesChart keeps
            // returning this object with its pools, dates and options intact.
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// 图片大小选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImportImageSizeChange(object sender, EventArgs e)
        {
            // Cases match the designer control names, so renaming a radio button silently sends it
            // to the default case. Only the custom size unlocks the width and height boxes.
            switch (((RadioButton)sender).Name)
            {
                case "rbtn_image_Max":
                    // Each preset writes both NumericUpDown values. CreateQuoteChart later reads
                    // them as the chart size passed to ChartObjects.Add.
                    SetImportImageSize(800, 600);
                    num_Height.Enabled = false;
                    num_Width.Enabled = false;
                    break;
                case "rbtn_image_middle":
                    SetImportImageSize(640, 480);
                    num_Height.Enabled = false;
                    num_Width.Enabled = false;
                    break;
                case "rbtn_image_small":
                    SetImportImageSize(360, 300);
                    num_Height.Enabled = false;
                    num_Width.Enabled = false;
                    break;
                // The custom size starts from whatever preset values the boxes already hold. The
                // handler does not test Checked, so the button being unchecked also runs its own
                // case.
                case "rbtn_image_custom":
                    num_Height.Enabled = true;
                    num_Width.Enabled = true;
                    break;
                default:
                    num_Height.Enabled = false;
                    num_Width.Enabled = false;
                    break;
            }
        }

        protected void SetImportImageSize(int _width, int _height)
        {
            // NumericUpDown rejects values above its Maximum (height 600, width 800). The largest
            // preset sits exactly on those limits.
            num_Height.Value = _height;
            num_Width.Value = _width;
        }

        /// <summary>
        /// K线中附图的选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ChangeStockKLineEnabled(object sender, EventArgs e)
        {

          
        }

        #region 按钮点击 开始生成行情图（EXCEL）

        /// <summary>
        /// 导出行情 按钮点击事件 以价格为坐标导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportExcel_Price_Click(object sender, EventArgs e)
        {
            // Exceptions from validation, colour loading, queuing or the dialog are logged and
            // swallowed. If Close already ran, the form stays hidden.
            try
            {
                // IsRightParam shows its own message and returns false, so nothing is queued and
                // the form stays open.
                if (IsRightParam())
                {
                    // With the default scheme (index 0), the system colours are reloaded on every
                    // export, replacing any custom colours previously loaded. hsColor is cleared
                    // only when the system scheme exists.
                    if (cb_PSFN.SelectedIndex == 0)
                    {
                        ConfigurationAdd defaultConfig = OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                        if (defaultConfig != null)
                        {
                            hsColor.Clear();
                            ReadColorFromConfig(defaultConfig);
                        }
                    }
                    // A new progress dialog is made for each export. It travels to the worker in
                    // processinfo.ShowForm and is ended in the worker's finally block.
                    ThreadDialogWithProcess processform = new ThreadDialogWithProcess();
                    processform.Text = "正在生成行情图……";
                    ThreadInfoClass processinfo = new ThreadInfoClass();
                    processinfo.ShowForm = processform;
                    // "price" selects the price export. The worker reads it through
                    // InitializeThreadForm and later deletes the series marked "YS" because of it.
                    processinfo.Params = "price";
                    // The progress dialog is created on the UI thread before the work is queued.
                    // The worker only receives it through ThreadInfoClass.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CreateQuoteChart), processinfo);
                    // Close only hides this form (see FormClosing). CreateQuoteChart runs on a
                    // pool thread and still reads this form's controls after this point.
                    this.Close();
                    // ShowDialog blocks until the worker's finally block calls End on this same
                    // dialog.
                    processform.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }



        /// <summary>
        /// 判断参数信息是否正常
        /// </summary>
        /// <returns></returns>
        private bool IsRightParam()
        {
            //判断导出股票池是否有股票
            if (securitiesPool1.SecuCodeCollection.Count == 0)
            {
                MessageBox.Show("请至少选择一只要查看行情的股票");
                return false;
            }
            //判断自定义配色方案的数据是否正常
            if (cb_PSFN.SelectedIndex == 1 && hsColor.Count <= 0)
            {
                // This is reached only for the custom scheme with an empty colour table. The
                // default scheme passes with an empty table because each colour getter has a
                // built-in fallback.
                MessageBox.Show("请选择自定义线条的颜色");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 生成行情图  在Excel里
        /// </summary>
        /// <param name="parms"></param>
        private void CreateQuoteChart(object parms)
        {
            // The initial "price" is only a default. InitializeThreadForm overwrites it with the
            // Params string queued by the button.
            string vaTypeStr = "price";
            // This runs on the pool thread before the try, so the SetupThread call inside
            // InitializeThreadForm happens before any StepTo below.
            ThreadDialogWithProcess processform = InitializeThreadForm(parms, ref vaTypeStr);
            // The finally block ends the dialog even when the query or the Excel work throws. That
            // lets the UI thread's ShowDialog return in every case.
            try
            {
                //StockTableName_1:000001.SZ
                List<String> updateSecuCodeList = (List<String>)securitiesPool1.SecuCodeContainMarketCollection;
                //查找是否有基金列表
                Dictionary<int, string> dicFundCodeIndex = GetFundCodeIndex(updateSecuCodeList, securitiesPool1.FundCodeList);

                //StockTableName_2:000001.SH
                List<String> Array_QuoteIndexCode = AppendIndexCode((List<String>)securitiesPool2.SecuCodeContainMarketCollection);
                // DateTime 开始日期／结束日期
                DateTime[] Array_DateTime = new DateTime[2] { control_DateRange1.BeginDate, control_DateRange1.EndDate };
                // 1线性/2对数
                QuotesChart.ScaleType ScaleCalcType = rbtn_xian.Checked ? QuotesChart.ScaleType.ScaleLinear : QuotesChart.ScaleType.Logarithmic;
                // 显示曲线种类:1趋势线 2蜡烛线 3美国线
                string ChartType = GetChartType();
                // 显示内容
                bool isCJJE = ck_CJJE.Checked;
                // 以日/周/月为周期:1日线，2周线，3月线
                int quoteType = 1;
                // Day (1) is kept when neither week nor month is ticked, so rbtn_series_day itself
                // is never tested here.
                if (rbtn_series_week.Checked)
                {
                    quoteType = 2;
                }
                else if (rbtn_series_month.Checked)
                {
                    quoteType = 3;
                }
                // 显示类型:1价，2价量，3量
                int DisplayType = 0;
                // Only two values are ever sent: 2 when turnover is ticked and 0 otherwise.
                if (ck_CJJE.Checked)
                {
                    DisplayType = 2;
                }
                // 复权选择:1不复权，2后复权，3前复权
                int AdjustFlag = 1;
                // Unadjusted (1) is kept when the designer default rbtn_bfq is ticked. Forward
                // adjustment is tested before backward, but the radio group allows only one of
                // them.
                if (rbtn_qfq.Checked)
                {
                    AdjustFlag = 3;
                }
                else if (rbtn_hfq.Checked)
                {
                    AdjustFlag = 2;
                }

                int DataType = 1;
                // The percent export passes "rate" and requests data type 2. The price export uses
                // 1.
                if (vaTypeStr == "rate")
                {
                    DataType = 2;
                }
                int TableNameType = 1;
                // Index overlays apply only to trend charts. The other chart types ask for table
                // type 2 and send no comparison codes. The overlay controls are also disabled for
                // them (see SetButtonEnabled).
                if (ChartType != "QSX")
                {
                    TableNameType = 2;
                    Array_QuoteIndexCode.Clear();
                }

                processform.SetDisplayText("正在查询数据……");
                processform.StepTo(1);
                // The command is multi-line text. It starts with a $-fun header line, then a $name
                // line and a $secucode line, then one $SecuCode line per security.
                StringBuilder content = new StringBuilder();
                content.Append(@"$-fun" + Environment.NewLine);
                string names = string.Empty;
                // names is filled alongside stocks and holds one copy of the fixed comparison code
                // per security. Example: with securities A and B, stocks is "A,B" and names is
                // that code twice with a trailing comma, which the next line trims.
                string stocks = AppendListToString(updateSecuCodeList, ref names);
                // IsRightParam requires at least one security, so names has at least one
                // trailing-comma entry to trim here.
                content.Append(string.Format("$name={0}{1}", names.Substring(0,names.Length - 1), Environment.NewLine));
                content.Append(string.Format("$secucode={0}{1}", stocks, Environment.NewLine));
                foreach (string item in updateSecuCodeList)
                {
                    // One command line is written per security. PriceData carries TableNameType (1
                    // for trend, 2 otherwise). CprSecuCodeS carries the comma-joined overlay
                    // codes, which is empty for candle and bar charts. TableName is the security
                    // code itself, so each result table is named after its code.
                    content.Append(string.Format("$SecuCode={0},StartDate={1},EndDate={2},Period={3},DisPlay={4},AdjustFlag={5},DataType={6},PriceData={7},CprSecuCodeS={8},TableName={9}{10}", item, Array_DateTime[0].ToString("yyyy-MM-dd"), Array_DateTime[1].ToString("yyyy-MM-dd"), quoteType, DisplayType, AdjustFlag, DataType, TableNameType, AppendListToString(Array_QuoteIndexCode), item, Environment.NewLine));
                }
                // The query runs synchronously on the worker. If the result is not a DataSet, the
                // as cast yields null, the Tables access below throws, and the catch logs it.
                DataSet backData = GalraNix.Globals.AppGlobal.App.DataQuery.QueryIndicate(content.ToString()) as DataSet;
                processform.SetDisplayText("正在填充……");
                processform.StepTo(2);
                // An empty result set writes no worksheet. Only the query command is logged.
                if (backData.Tables.Count > 0)
                {
                    // Tables are handled in DataSet order, and each one gets its own worksheet and
                    // chart.
                    foreach (DataTable itemTable in backData.Tables)
                    {
                        object[,] ArrayResult;
                        switch (ChartType)
                        {
                            case "QSX":
                                // Trend tables go to the array unchanged. Candle and bar tables
                                // are first reshaped into positional columns by ChangeTOLZX or
                                // ChangeTOMGX.
                                ArrayResult = calcuation.ConvertDataTableToArray(itemTable);
                                break;
                            case "LZX":
                                ArrayResult = calcuation.ConvertDataTableToArray(ChangeTOLZX(itemTable, isCJJE));
                                break;
                            case "MGX":
                            // Any other string also takes the bar-line reshaping, but GetChartType
                            // returns only the three known values.
                            default:
                                ArrayResult = calcuation.ConvertDataTableToArray(ChangeTOMGX(itemTable, isCJJE));
                                break;
                        }
                        // The worksheet name is the result table name plus a fixed suffix. Width
                        // and height are passed in points.
                        CreateQuoteChart(ChartType, itemTable.TableName + "-行情图", ArrayResult, calcuation.ConvertStrToDouble(num_Width.Value.ToString()), calcuation.ConvertStrToDouble(num_Height.Value.ToString()), ck_CJJE.Checked, ScaleCalcType, vaTypeStr, dicFundCodeIndex, itemTable.TableName);
                        // A 100 ms pause separates consecutive worksheet builds.
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    LogHelper.Info("没有查询到数据，命令:" + content.ToString());
                }
                // Step 3 is skipped when an exception jumps to the catch, but the finally block
                // still ends the dialog.
                processform.StepTo(3);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                if (processform != null)
                {
                    processform.End();
                }
            }
        }

        /// <summary>
        /// The result maps each position in SelectedCodeList to the fund code found there. A code
        /// not in FundCodeList produces no entry, and an empty fund list gives an empty map.
        /// </summary>
        private Dictionary<int, string> GetFundCodeIndex(List<string> SelectedCodeList, List<string> FundCodeList)
        {
            // The starting capacity of 10 matches the export pool's cap set in the constructor.
            Dictionary<int, string> dicResult = new Dictionary<int, string>(10);
            // Example: selected codes {A, F} and fund list {F} give {1: F}. Dictionary.Add throws
            // when a position is reached twice, so the same code must not appear twice in
            // FundCodeList.
            for (int u = 0, r = FundCodeList.Count; u < r; u++)
            {
                for (int i = 0, length = SelectedCodeList.Count; i < length; i++)
                {
                    if (FundCodeList[u] == SelectedCodeList[i])
                    {
                        // Keys are list positions, so the same position is added once per matching
                        // fund code.
                        dicResult.Add(i, FundCodeList[u]);
                    }
                }
            }
            return dicResult;
        }

        /// <summary>
        /// 将本地的DataTable 转换为 美国线的DataTable
        /// </summary>
        /// <param name="tableSource">转换前的DataTable</param>
        /// <param name="IFCJJE">是否包含成交金额</param>
        /// <returns></returns>
        private DataTable ChangeTOMGX(DataTable tableSource, bool IFCJJE)
        {
            // The bar-line table has 5 columns with turnover (date, turnover, high, low, close)
            // and 4 without.
            DataTable dt_Result = CreateTableByColumns(IFCJJE ? 5 : 4);
            // Source rows map one to one onto result rows. An empty source gives a table with only
            // the column layout.
            for (int i = 0, length = tableSource.Rows.Count; i < length; i++)
            {
                DataRow drNew = dt_Result.NewRow();
                // The source table must contain TradeDate, PayPrice, BaseMax, BaseMin and
                // BaseClosed, and the candle version also needs BaseOpen. A missing column throws.
                drNew[0] = tableSource.Rows[i]["TradeDate"];
                if (IFCJJE)
                {
                    // With turnover, PayPrice goes into column 1. That puts the volume column
                    // right after the dates, as the xlStockVHLC chart type set in
                    // CreateQuoteUSALine requires.
                    drNew[1] = tableSource.Rows[i]["PayPrice"];
                    drNew[2] = tableSource.Rows[i]["BaseMax"];
                    drNew[3] = tableSource.Rows[i]["BaseMin"];
                    drNew[4] = tableSource.Rows[i]["BaseClosed"];
                }
                else
                {
                    // Without turnover, the layout is high, low, close, the column order the
                    // xlStockHLC chart type takes.
                    drNew[1] = tableSource.Rows[i]["BaseMax"];
                    drNew[2] = tableSource.Rows[i]["BaseMin"];
                    drNew[3] = tableSource.Rows[i]["BaseClosed"];
                }
                dt_Result.Rows.Add(drNew);
            }
            return dt_Result;
        }

        /// <summary>
        /// 将本地的DataTable 转换为 蜡烛线的DataTable
        /// </summary>
        /// <param name="tableSource">转换前的DataTable</param>
        /// <param name="IFCJJE">是否包含成交金额</param>
        /// <returns></returns>
        private DataTable ChangeTOLZX(DataTable tableSource, bool IFCJJE)
        {
            // The candle table has 6 columns with turnover (date, turnover, open, high, low,
            // close) and 5 without.
            DataTable dt_Result = CreateTableByColumns(IFCJJE ? 6 : 5);
            // Same row-by-row copy as ChangeTOMGX. An empty source yields an empty table with the
            // candle column count.
            for (int i = 0, length = tableSource.Rows.Count; i < length; i++)
            {
                DataRow drNew = dt_Result.NewRow();
                drNew[0] = tableSource.Rows[i]["TradeDate"];
                if (IFCJJE)
                {
                    // With turnover, the order is volume, open, high, low, close, which
                    // xlStockVOHLC takes. The else branch gives open, high, low, close for
                    // xlStockOHLC.
                    drNew[1] = tableSource.Rows[i]["PayPrice"];
                    drNew[2] = tableSource.Rows[i]["BaseOpen"];
                    drNew[3] = tableSource.Rows[i]["BaseMax"];
                    drNew[4] = tableSource.Rows[i]["BaseMin"];
                    drNew[5] = tableSource.Rows[i]["BaseClosed"];
                }
                else
                {
                    drNew[1] = tableSource.Rows[i]["BaseOpen"];
                    drNew[2] = tableSource.Rows[i]["BaseMax"];
                    drNew[3] = tableSource.Rows[i]["BaseMin"];
                    drNew[4] = tableSource.Rows[i]["BaseClosed"];
                }
                dt_Result.Rows.Add(drNew);
            }
            return dt_Result;
        }

        /// <summary>
        /// 根据列的数量 返回一个DataTable对象
        /// </summary>
        /// <param name="columnsCount">表格列数</param>
        /// <returns></returns>
        private DataTable CreateTableByColumns(int columnsCount)
        {
            // Columns are created unnamed and addressed only by position.
            DataTable dt_result = new DataTable();
            // Each unnamed column receives a generated default name when it is added. The
            // reshaping code above writes only by index, so those names never matter.
            for (int i = 0; i < columnsCount; i++)
            {
                DataColumn dc = new DataColumn();
                dt_result.Columns.Add(dc);
            }
            return dt_result;
        }

        /// <summary>
        /// 集合转换成string
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private string AppendListToString(IList<string> list)
        {
            // An empty list yields an empty string. This is what the query receives when no
            // overlay index is selected.
            if (list.Count > 0)
            {
                StringBuilder str = new StringBuilder();
                foreach (string temp in list)
                {
                    str.Append(temp + ",");
                }
                // Example: {"000001.SH", "399001.SZ"} becomes "000001.SH,399001.SZ". The Substring
                // drops only the final comma.
                return str.ToString().Substring(0, str.Length - 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the list with commas like the one-argument overload. It also appends to the
        /// caller's indCode by reference, once per element.
        /// </summary>
        private string AppendListToString(IList<string> list, ref string indCode)
        {
            StringBuilder str = new StringBuilder();
            foreach (string temp in list)
            {
                str.Append(temp + ",");
                // Each security adds one fixed comparison code and a trailing comma to indCode.
                // The caller trims that final comma.
                indCode += "100000000006690,";//设置对比证券代码，固定为沪市指数
            }
            // The list must not be empty. For an empty list the length is 0 and Substring(0, -1)
            // throws.
            return str.ToString().Substring(0, str.Length - 1);
        }

        /// <summary>
        /// 获取选择的 曲线类型  1趋势线 2蜡烛线 3美国线
        /// </summary>
        /// <returns></returns>
        private string GetChartType()
        {
            // If no chart type is selected, a trend chart is used.
            if (rbtn_Series.Checked == true) { return "QSX"; }
            else if (rbtn_MGX.Checked == true) { return "MGX"; }
            else if (rbtn_LZX.Checked == true) { return "LZX"; }
            return "QSX";
        }

        /// <summary>
        /// 初始化 ProcessForm 条件
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms, ref string paramStr)
        {
            // parms must be the ThreadInfoClass queued by an export button. Its Params string
            // overwrites the caller's value type.
            ThreadInfoClass processinfo = parms as ThreadInfoClass;
            // The cast requires ShowForm to hold the ThreadDialogWithProcess that the button
            // created on the UI thread.
            ThreadDialogWithProcess processform = (ThreadDialogWithProcess)processinfo.ShowForm;
            paramStr = (processinfo.Params).ToString();
            // Three steps match the StepTo(1), StepTo(2) and StepTo(3) calls in CreateQuoteChart.
            int totalstep = 3;//改为三个进度
            processform.SetupThread(0, totalstep);
            return processform;
        }

        /// <summary>
        /// 获取 周期的选中事件 
        /// </summary>
        /// <returns></returns>
        private string GetQuoteType()
        {
            // Returns period words rather than the numeric codes used in the query. The fallback
            // is "day", matching the designer default.
            if (rbtn_series_day.Checked == true) { return "day"; }
            else if (rbtn_series_week.Checked == true) { return "week"; }
            else if (rbtn_series_month.Checked == true) { return "month"; }
            else { return "day"; }
        }

        /// <summary>
        /// 判断指数是否有数据
        /// </summary>
        /// <param name="ds_DataSource">跳转表数据集</param>
        /// <param name="Array_QuoteIndexTableName">需要对比的表名</param>
        /// <returns></returns>
        private string[] GetHasDataIndexTable(DataSet ds_DataSource, string[] Array_QuoteIndexTableName)
        {
            // The input order of names is kept, and tables with zero rows are dropped.
            List<String> hasDateTableList = new List<String>();
            for (int i = 0, length = Array_QuoteIndexTableName.Length; i < length; i++)
            {
                // Looking up a missing name in the DataSet yields null, so every name passed in
                // must exist as a table or the Rows access throws.
                if (ds_DataSource.Tables[Array_QuoteIndexTableName[i]].Rows.Count > 0)
                {
                    hasDateTableList.Add(Array_QuoteIndexTableName[i]);
                }
            }
            return hasDateTableList.ToArray();
        }

        /// <summary>
        /// 生成行情图表
        /// </summary>
        /// <param name="ChartType">表图类型 QSX/ MGX / LZX </param>
        /// <param name="SheetName">工作簿名称</param>
        /// <param name="ArrayResult">需要导出EXCEL 的数据</param>
        /// <param name="_width">表格宽度</param>
        /// <param name="_height">表格高度</param>
        /// <param name="IFCJJE">是否含有成交金额</param>
        /// <param name="y_Type">Y坐标轴 对数 线性</param>
        private void CreateQuoteChart(string ChartType, string SheetName, object[,] ArrayResult, double _width, double _height, bool IFCJJE, ScaleType y_Type, string valueType, Dictionary<int, String> dicFundCodeIndex, string SecuCode)
        {
            //创建新的工作簿
            Worksheet sheet = ExcelHelper.CreateNewWorkSheet(SheetName);
            int length = ArrayResult.GetLength(0);
            int subLength = ArrayResult.GetLength(1);
            // The letter of the last data column. ChangeCellFormat uses it to span the two text
            // header rows.
            string columnName = calcuation.GetColumnName(subLength);
            //一次性导出ArrayResult数据 提高性能
            Microsoft.Office.Interop.Excel.Range range = ExcelHelper.CreateActivateSingleCell().Resize[ArrayResult.GetLength(0), ArrayResult.GetLength(1)];
            ExcelHelper.FillRange(range, ArrayResult);
            if (ChartType == "QSX")
            {
                // Only the trend chart gets the header text format here. The candle and bar
                // methods set their own date format.
                ChangeCellFormat(length, subLength, columnName, sheet, ArrayResult);
                CreatQuoteChart(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, valueType, dicFundCodeIndex, SecuCode);
            }
            else if (ChartType == "LZX")
            {
                // The candle and bar builders receive no valueType, so the price/percent
                // distinction affects only trend charts.
                CreateQuoteKLine(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, dicFundCodeIndex, SecuCode);
            }
            else if (ChartType == "MGX")
            {
                CreateQuoteUSALine(sheet, ArrayResult, _width, _height, IFCJJE, y_Type, dicFundCodeIndex, SecuCode);
            }
        }

        /// <summary>
        /// 根据该股票的代码 生成此指数表格的列
        /// </summary>
        /// <param name="StockTableName">股票的表名</param>
        /// <param name="Array_IndexQuoteTableName">指数的表名集合</param>
        /// <param name="ds_DataSource">查询行情的数据源</param>
        /// <param name="ChartType">表图类型 QSX/ MGX / LZX </param>
        /// <param name="IsCJJE">是否有成交金额指标</param>
        private DataTable GetDataTableColumn(string StockTableName, string[] Array_IndexQuoteTableName, DataSet ds_DataSource, string ChartType, bool IsCJJE)
        {
            // Starts from a column-less table. The QSX branch adds its columns here, while the
            // candle and bar helpers add their own.
            int indexTableLength = Array_IndexQuoteTableName.Length;
            DataTable dt_Result = new DataTable();
            switch (ChartType)
            {
                case "QSX":
                    // Column layout: date, close, one column per overlay index, then turnover. For
                    // example, 2 indices give 5 columns.
                    dt_Result.Columns.AddRange(CreateColumnsArray(new string[] { "TradingDay", "ClosePrice" }));
                    dt_Result.Columns.AddRange(CreateColumnsArray(Array_IndexQuoteTableName));
                    dt_Result.Columns.AddRange(CreateColumnsArray(new string[] { "Vol" }));
                    CreateDataRow_QSX(StockTableName, Array_IndexQuoteTableName, ds_DataSource, indexTableLength, dt_Result);
                    break;
                case "LZX":
                    // CreateDataRow_KX and CreateDataRow_MGX add their columns and two header rows
                    // to dt_Result in place.
                    CreateDataRow_KX(StockTableName, IsCJJE, dt_Result);
                    break;
                case "MGX":
                    CreateDataRow_MGX(StockTableName, IsCJJE, dt_Result);
                    break;
                // Any other chart string returns a table with no columns and no rows.
                default:
                    break;
            }
            return dt_Result;
        }

        /// <summary>
        /// 创建美国线导出前5行数据
        /// </summary>
        /// <param name="StockTableName">股票的表名</param>
        /// <param name="IsCJJE">包含成交量</param>
        /// <param name="dt_Result">需要导出的DataTable</param>
        private void CreateDataRow_MGX(string StockTableName, bool IsCJJE, DataTable dt_Result)
        {
            // The table name must contain '_' (code_n, as built by GetTableName). Otherwise
            // IndexOf returns -1 and Substring throws.
            string[] arraySecuInfo = GetSecuInfo(StockTableName.Substring(0, (StockTableName.IndexOf('_'))), 1);
            // Column names describe the data, but the two rows below are the ones that appear as
            // headers.
            DataColumn[] dtColumnInfo;
            if (IsCJJE)
            {
                dtColumnInfo = new DataColumn[5];
                dtColumnInfo[0] = new DataColumn("TradingDay");
                dtColumnInfo[1] = new DataColumn("Val");
                dtColumnInfo[2] = new DataColumn("HighPrice");
                dtColumnInfo[3] = new DataColumn("LowPrice");
                dtColumnInfo[4] = new DataColumn("ClosePrice");
            }
            else
            {
                dtColumnInfo = new DataColumn[4];
                dtColumnInfo[0] = new DataColumn("TradingDay");
                dtColumnInfo[1] = new DataColumn("HighPrice");
                dtColumnInfo[2] = new DataColumn("LowPrice");
                dtColumnInfo[3] = new DataColumn("ClosePrice");
            }
            dt_Result.Columns.AddRange(dtColumnInfo);
            // Row 1 puts the code with its market suffix in the first column and the name in the
            // last. With turnover, that is column index 4 of 5. Row 2 holds the captions for each
            // column.
            DataRow tmp_firstDataRow = dt_Result.NewRow();
            tmp_firstDataRow[0] = arraySecuInfo[0];
            tmp_firstDataRow[dt_Result.Columns.Count - 1] = arraySecuInfo[1];
            DataRow tmp_ColumnDataRow = dt_Result.NewRow();
            if (IsCJJE)
            {
                tmp_ColumnDataRow[0] = "日期";
                tmp_ColumnDataRow[1] = "成交金额(千万)";
                tmp_ColumnDataRow[2] = "最高价";
                tmp_ColumnDataRow[3] = "最低价";
                tmp_ColumnDataRow[4] = "收盘价";
            }
            else
            {
                tmp_ColumnDataRow[0] = "日期";
                tmp_ColumnDataRow[1] = "最高价";
                tmp_ColumnDataRow[2] = "最低价";
                tmp_ColumnDataRow[3] = "收盘价";
            }
            // Rows from NewRow join the table only at Rows.Add. Adding them in this order makes
            // the code/name row first and the caption row second.
            dt_Result.Rows.Add(tmp_firstDataRow);
            dt_Result.Rows.Add(tmp_ColumnDataRow);
        }

        /// <summary>
        /// 创建蜡烛线导出前5行数据
        /// </summary>
        /// <param name="StockTableName">股票的表名</param>
        /// <param name="IsCJJE">包含成交量</param>
        /// <param name="dt_Result">需要导出的DataTable</param>
        private void CreateDataRow_KX(string StockTableName, bool IsCJJE, DataTable dt_Result)
        {
            // Same layout as CreateDataRow_MGX, with an opening-price column before the high
            // price.
            string[] arraySecuInfo = GetSecuInfo(StockTableName.Substring(0, (StockTableName.IndexOf('_'))), 1);
            DataColumn[] dtColumnInfo;
            if (IsCJJE)
            {
                dtColumnInfo = new DataColumn[6];
                dtColumnInfo[0] = new DataColumn("TradingDay");
                dtColumnInfo[1] = new DataColumn("Val");
                dtColumnInfo[2] = new DataColumn("OpenPrice");
                dtColumnInfo[3] = new DataColumn("HighPrice");
                dtColumnInfo[4] = new DataColumn("LowPrice");
                dtColumnInfo[5] = new DataColumn("ClosePrice");
            }
            else
            {
                dtColumnInfo = new DataColumn[5];
                dtColumnInfo[0] = new DataColumn("TradingDay");
                dtColumnInfo[1] = new DataColumn("OpenPrice");
                dtColumnInfo[2] = new DataColumn("HighPrice");
                dtColumnInfo[3] = new DataColumn("LowPrice");
                dtColumnInfo[4] = new DataColumn("ClosePrice");
            }
            dt_Result.Columns.AddRange(dtColumnInfo);
            // With turnover the name lands at index 5 of 6, and at index 4 of 5 without.
            DataRow tmp_firstDataRow = dt_Result.NewRow();
            tmp_firstDataRow[0] = arraySecuInfo[0];
            tmp_firstDataRow[dt_Result.Columns.Count - 1] = arraySecuInfo[1];
            DataRow tmp_ColumnDataRow = dt_Result.NewRow();
            if (IsCJJE)
            {
                tmp_ColumnDataRow[0] = "日期";
                tmp_ColumnDataRow[1] = "成交金额(千万)";
                tmp_ColumnDataRow[2] = "开盘价";
                tmp_ColumnDataRow[3] = "最高价";
                tmp_ColumnDataRow[4] = "最低价";
                tmp_ColumnDataRow[5] = "收盘价";
            }
            else
            {
                tmp_ColumnDataRow[0] = "日期";
                tmp_ColumnDataRow[1] = "开盘价";
                tmp_ColumnDataRow[2] = "最高价";
                tmp_ColumnDataRow[3] = "最低价";
                tmp_ColumnDataRow[4] = "收盘价";
            }
            dt_Result.Rows.Add(tmp_firstDataRow);
            dt_Result.Rows.Add(tmp_ColumnDataRow);
        }

        /// <summary>
        /// 创建趋势线导出前5行数据
        /// </summary>
        /// <param name="StockTableName">股票的表名</param>
        /// <param name="Array_IndexQuoteTableName">指数的表名集合</param>
        /// <param name="ds_DataSource">查询行情的数据源</param>
        /// <param name="indexColumnCount">指数的个数</param>
        /// <param name="dt_Result">需要导出的DataTable</param>
        private void CreateDataRow_QSX(string StockTableName, string[] Array_IndexQuoteTableName, DataSet ds_DataSource, int indexColumnCount, DataTable dt_Result)
        {
            //导出的信息第1行为指数名称信息
            DataRow dataRow_FirstInfo = dt_Result.NewRow();
            //导出的信息第2行为指数代码信息
            DataRow dataRow_SecondInfo = dt_Result.NewRow();
            // Reading Rows[0] requires the security's table to exist in the DataSet and to have at
            // least one row.
            DataRow stockTableRow = ds_DataSource.Tables[StockTableName].Rows[0];
            //根据股票的表名找到该股票的 代码和名称      
            dataRow_FirstInfo[0] = "交易日";
            // Type 1 resolves the code in the export pool's code-to-name table. The code with its
            // market suffix goes to row 1 and the name to row 2.
            string[] arraySecuInfo = GetSecuInfo(StockTableName.Substring(0, (StockTableName.IndexOf('_'))), 1);
            dataRow_FirstInfo[1] = arraySecuInfo[0];
            dataRow_SecondInfo[1] = arraySecuInfo[1];
            //循环获得 该股票的叠加指数名字
            string tmp_indexTableName;
            for (int i = 0, length = Array_IndexQuoteTableName.Length; i < length; i++)
            {
                tmp_indexTableName = Array_IndexQuoteTableName[i];
                DataTable tmp_IndexTableName = ds_DataSource.Tables[tmp_indexTableName];
                if (tmp_IndexTableName.Rows.Count > 0)
                {
                    // Type 2 searches the overlay pool plus the ticked built-in indices. This lets
                    // a ticked index such as "000300.SH" resolve to its fixed name.
                    string[] changeCode = GetSecuInfo(tmp_IndexTableName.Rows[0]["INDEXCODE"].ToString(), 2);
                    // Overlay columns start at 2, after the date and close columns. An index table
                    // with no rows leaves its header cells empty.
                    dataRow_FirstInfo[i + 2] = changeCode[0];
                    dataRow_SecondInfo[i + 2] = changeCode[1];
                }
            }
            // The turnover header sits after the last index column, at position indexColumnCount +
            // 2.
            dataRow_FirstInfo[indexColumnCount + 2] = arraySecuInfo[0];
            dataRow_SecondInfo[indexColumnCount + 2] = "成交额(百万)";
            // Rows.Add with an ItemArray creates new rows from copies of the values, so the NewRow
            // objects themselves never join the table.
            dt_Result.Rows.Add(dataRow_FirstInfo.ItemArray);
            dt_Result.Rows.Add(dataRow_SecondInfo.ItemArray);
        }

        /// <summary>
        /// 批量创建DataTable的列
        /// </summary>
        /// <param name="Array_Columns"> DataTable列名集合</param>
        /// <returns></returns>
        private DataColumn[] CreateColumnsArray(string[] Array_Columns)
        {
            // One named column per input string, in order. Adding a duplicate name to the table
            // makes AddRange throw.
            DataColumn[] Array_DataColumn = new DataColumn[Array_Columns.Length];
            for (int i = 0, length = Array_Columns.Length; i < length; i++)
            {
                Array_DataColumn[i] = new DataColumn(Array_Columns[i]);
            }
            return Array_DataColumn;
        }

        /// <summary>
        /// 通过指数的名称 / 交易日期 找到对应的指数数据 
        /// </summary>
        /// <param name="tmp_IndexQuoteDataTable">指数值静态表</param>
        /// <param name="tmp_TradingDay">交易日</param>
        /// <returns></returns>
        private string GetIndexPriceByTradingDay(DataTable tmp_IndexQuoteDataTable, DateTime tmp_TradingDay)
        {
            // When no row matches the trading day, "0.0" is returned.
            DataRow[] tmp_SelectDataRow = tmp_IndexQuoteDataTable.Select("ENDDATE = '" + tmp_TradingDay + "'");
            // Only the first matching row's NEW value is returned, as a string.
            if (tmp_SelectDataRow.Length > 0)
            {
                return tmp_SelectDataRow[0]["NEW"].ToString();
            }
            else
            {
                // The fallback is the text "0.0", not a number, so callers get a string in both
                // cases.
                return "0.0";
            }
        }

        /// <summary>
        ///  追加需要对比的指数代码集合
        /// </summary>
        /// <param name="SelectIndexList">选择的指数列表</param>
        /// <returns></returns>
        private List<string> AppendIndexCode(List<string> SelectIndexList)
        {
            // The ticked built-in indices are appended to the list passed in, skipping codes
            // already present. The same list is returned.
            if ((ck_SZZS.Checked == true) && !(SelectIndexList.Contains("000001.SH")))
            {
                // The list holds codes with market suffixes. Example: ["399001.SZ"] with ck_SZZS
                // and ckSZCZ ticked becomes ["399001.SZ", "000001.SH"], since the Shenzhen code is
                // already present.
                SelectIndexList.Add("000001.SH");
            }
            if ((ckHS300.Checked == true) && !(SelectIndexList.Contains("000300.SH")))
            {
                SelectIndexList.Add("000300.SH");
            }
            if ((ckSZCZ.Checked == true) && !(SelectIndexList.Contains("399001.SZ")))
            {
                SelectIndexList.Add("399001.SZ");
            }
            if ((ckSZAG.Checked == true) && !(SelectIndexList.Contains("000002.SH")))
            {
                SelectIndexList.Add("000002.SH");
            }
            return SelectIndexList;
        }

        /// <summary>
        ///  追加需要对比的指数代码集合
        /// </summary>
        /// <param name="SelectIndexList">选择的指数列表</param>
        /// <returns></returns>
        private Hashtable AppendIndexCode(Hashtable hs_SelectedSecus, List<string> SelectIndexList)
        {
            // A built-in index is added only when neither its bare code in the list nor its
            // suffixed key in the table is already present.
            if ((ck_SZZS.Checked == true) && !(SelectIndexList.Contains("000001")) && !(hs_SelectedSecus.ContainsKey("000001.SH")))
            {
                // SelectIndexList holds bare codes and the table holds suffixed keys, so a match
                // in either one blocks the add. Example: with ckHS300 ticked and "000300" already
                // in the list, no "000300.SH" entry is added.
                hs_SelectedSecus.Add("000001.SH", "上证指数");
            }
            if ((ckHS300.Checked == true) && !(SelectIndexList.Contains("000300")) && !(hs_SelectedSecus.ContainsKey("000300.SH")))
            {
                hs_SelectedSecus.Add("000300.SH", "沪深300");
            }
            if ((ckSZCZ.Checked == true) && !(SelectIndexList.Contains("399001")) && !(hs_SelectedSecus.ContainsKey("399001.SZ")))
            {
                hs_SelectedSecus.Add("399001.SZ", "深证成指");
            }
            if ((ckSZAG.Checked == true) && !(SelectIndexList.Contains("000002")) && !(hs_SelectedSecus.ContainsKey("000002.SH")))
            {
                hs_SelectedSecus.Add("000002.SH", "上证A股");
            }
            return hs_SelectedSecus;
        }

        /// <summary>
        /// 根据股票代码获取 股票的详细信息 
        /// </summary>
        /// <param name="SecuCode">股票代码</param>
        /// <param name="Type">是否是叠加类型 1/2</param>
        /// <returns></returns>
        private string[] GetSecuInfo(string SecuCode, int Type)
        {
            // The method returns {code with market suffix, name}. Both stay null when no key
            // matches.
            string[] Array_SecuInfo = new string[2];
            Hashtable hs_SecuInfo;
            // Type 1 reads the export pool's table. Any other Type value is treated as an overlay
            // lookup.
            if (Type == 1)
            {
                hs_SecuInfo = securitiesPool1.SecuInfoContainMarket;
            }
            else
            {
                // Type 2 searches the overlay pool plus the ticked built-in indices, so those
                // indices also resolve to names.
                hs_SecuInfo = AppendIndexCode(securitiesPool2.SecuInfoContainMarket, securitiesPool2.SecuCodeCollection);
            }
            // The first key whose prefix matches is returned. If two keys share the part before
            // '.', the one met first in Hashtable order is chosen.
            foreach (string key in hs_SecuInfo.Keys)
            {
                // Only the part of the key before '.' is compared, so keys without a market suffix
                // are skipped.
                int index = key.IndexOf('.');
                if (index > -1)
                {
                    string code = key.Substring(0, index);
                    // Example: SecuCode "600000" matches key "600000.SH" and returns {"600000.SH",
                    // its name}. A bare "600000" key would be skipped.
                    if (code == SecuCode)
                    {
                        Array_SecuInfo[0] = key;
                        Array_SecuInfo[1] = hs_SecuInfo[key].ToString();
                        return Array_SecuInfo;
                    }
                }
            }
            return Array_SecuInfo;
        }

        /// <summary>
        /// 设置CELL为文本类型
        /// </summary>
        /// <param name="rows">行数</param>
        /// <param name="columns">列数</param>
        /// <param name="columnName">A-Z列名</param>
        /// <param name="sheet">WorkSheet</param>
        /// <param name="ArrayResult">导出的数据集</param>
        private void ChangeCellFormat(int rows, int columns, string columnName, Microsoft.Office.Interop.Excel.Worksheet sheet, object[,] ArrayResult)
        {
            //设置单元格格式 条件 前两行文本
            Microsoft.Office.Interop.Excel.Range range1 = sheet.get_Range("A1", "" + columnName + "2");
            // The header rows are stored as text so that codes and names are not converted to
            // numbers or dates.
            range1.NumberFormat = "@";
            //设置单元格格式 第一列为日期格式
            Microsoft.Office.Interop.Excel.Range range = sheet.get_Range("A3", "A" + rows);
            // Rows 1 and 2 hold header text, so dates start at row 3. The last row equals the
            // array's row count because the block starts at row 1.
            range.NumberFormat = "yyyy-MM-dd";
        }

        /// <summary>
        /// 生成美国线
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="ArrayResult"></param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <param name="IFCJJE"></param>
        /// <param name="y_Type"></param>
        private void CreateQuoteUSALine(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE, ScaleType y_Type, Dictionary<int, String> dicFundCodeIndex, string SecuCode)
        {
            try
            {

                int rows = ArrayResult.GetLength(0);
                int columns = ArrayResult.GetLength(1);
                Range range = sheet.get_Range("A3", "A" + rows);
                range.NumberFormat = "yyyy-MM-dd";
                // Gets the sheet's embedded-chart collection. Each call adds a new chart, so a
                // sheet built twice would hold two charts.
                ChartObjects chartObjs = sheet.ChartObjects(Type.Missing) as ChartObjects;
                // The chart is placed 160 points from the left and 50 from the top of the sheet.
                // Width and height come from the size controls.
                ChartObject cObj = chartObjs.Add(160, 50, _width, _height);
                Microsoft.Office.Interop.Excel.Chart chart = cObj.Chart;

                // Bar-line tables have 5 columns with turnover (date, turnover, high, low, close)
                // and 4 without. Their last column is therefore E or D.
                string chartRangeString = IFCJJE ? "E" : "D";
                // The source starts at row 2, so the header row supplies the series names and row
                // 1 stays out of the chart.
                Range chartRange = sheet.get_Range("A2", "" + chartRangeString + "" + rows + "");
                //设置图表数值
                chart.SetSourceData(chartRange, XlRowCol.xlColumns);
                string columnName;
                // Column numbers start at 2 so the date column A keeps its own format. Data cells
                // from row 2 down get two decimals.
                for (int i = 0; i < columns; i++)
                {
                    columnName = calcuation.GetColumnName(i + 2);
                    Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                    temprange.NumberFormat = "#,##0.00";
                }
                // The offset skips the date column, and also the turnover column when it is
                // present. For example, with turnover on, a fund at list position 0 formats column
                // number 3.
                int startFundIndex = IFCJJE ? 3 : 2;
                foreach (int i in dicFundCodeIndex.Keys)
                {
                    // SecuCode is the result table name, which equals the security code (see the
                    // TableName argument of the query). A matching fund gets four-decimal
                    // formatting instead of two.
                    if (dicFundCodeIndex[i] == SecuCode)
                    {
                        columnName = calcuation.GetColumnName(i + startFundIndex);
                        Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                        temprange.NumberFormat = "#,##0.0000";
                    }
                }
                //美国线格式
                chart.ChartType = IFCJJE ? XlChartType.xlStockVHLC : XlChartType.xlStockHLC;


                #region 成交额

                // With turnover, series 1 is the volume bars and series 4 is the close, and
                // without turnover series 3 is the close. The close markers get light grey in both
                // layouts.
                if (IFCJJE)
                {
                    //成交额柱子颜色
                    ((Series)chart.SeriesCollection(1)).Border.Color = GetVolColorOle();
                    ((Series)chart.SeriesCollection(1)).Interior.Color = GetVolColorOle();
                    ((Series)chart.SeriesCollection(4)).MarkerBackgroundColor = ColorTranslator.ToOle(Color.LightGray);
                    ((Series)chart.SeriesCollection(4)).MarkerForegroundColor = ColorTranslator.ToOle(Color.LightGray);
                }
                else
                {
                    ((Series)chart.SeriesCollection(3)).MarkerBackgroundColor = ColorTranslator.ToOle(Color.LightGray);
                    ((Series)chart.SeriesCollection(3)).MarkerForegroundColor = ColorTranslator.ToOle(Color.LightGray);
                }
                #endregion

                #region X,Y轴
                //X 轴线属性
                Microsoft.Office.Interop.Excel.Axis x_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                // Tick labels show two-digit years, while the cells keep the four-digit yyyy-MM-dd
                // format.
                x_axis.TickLabels.NumberFormat = "yy-mm-dd";
                x_axis.TickLabels.Alignment = -4108;
                x_axis.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward;
                x_axis.MajorTickMark = XlTickMark.xlTickMarkInside;
                // A category scale spaces trading days evenly. A date axis would leave gaps for
                // non-trading days.
                x_axis.CategoryType = XlCategoryType.xlCategoryScale;
                //Y轴属性
                Microsoft.Office.Interop.Excel.Axis y_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
                // Logarithmic is used only when rbtn_duishu is ticked, and the designer leaves
                // that button disabled, so the form normally sends linear.
                y_axis.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                y_axis.HasMajorGridlines = false;
                y_axis.MajorTickMark = XlTickMark.xlTickMarkInside;
                //绘图区属性
                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;
                chart.ChartArea.Font.Size = 9;
                // Stock charts drop the legend, while the trend chart keeps it at the bottom.
                chart.Legend.Delete();
                #endregion
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                // COM and other errors are only logged. The data already written to the sheet
                // stays, possibly with a partly formatted chart.
                LogHelper.Error(comEx);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }

        /// <summary>
        /// The candle counterpart of CreateQuoteUSALine, with the same placement, sizing and fund
        /// formatting. It adds an opening-price column and colours the rising and falling bars
        /// instead of the close markers.
        /// </summary>
        private void CreateQuoteKLine(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE, ScaleType y_Type, Dictionary<int, String> dicFundCodeIndex, string SecuCode)
        {
            try
            {
                int rows = ArrayResult.GetLength(0);
                int columns = ArrayResult.GetLength(1);
                Range range = sheet.get_Range("A3", "A" + rows);
                range.NumberFormat = "yyyy-MM-dd";
                ChartObjects chartObjs = sheet.ChartObjects(Type.Missing) as ChartObjects;
                ChartObject cObj = chartObjs.Add(160, 50, _width, _height);
                Microsoft.Office.Interop.Excel.Chart chart = cObj.Chart;

                // Candle tables have 6 columns with turnover and 5 without. Their last column is
                // therefore F or E.
                string chartRangeString = IFCJJE ? "F" : "E";
                // Example: 100 trading days plus 2 header rows give rows = 102, so with turnover
                // the chart source is A2:F102.
                Range chartRange = sheet.get_Range("A2", "" + chartRangeString + "" + rows + "");
                //设置图表数值
                chart.SetSourceData(chartRange, XlRowCol.xlColumns);
                string columnName;
                for (int i = 0; i < columns; i++)
                {
                    columnName = calcuation.GetColumnName(i + 2);
                    Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                    temprange.NumberFormat = "#,##0.00";
                }
                int startFundIndex = IFCJJE ? 3 : 2;
                foreach (int i in dicFundCodeIndex.Keys)
                {
                    if (dicFundCodeIndex[i] == SecuCode)
                    {
                        columnName = calcuation.GetColumnName(i + startFundIndex);
                        Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                        temprange.NumberFormat = "#,##0.0000";
                    }
                }

                //蜡烛线格式
                chart.ChartType = IFCJJE ? XlChartType.xlStockVOHLC : XlChartType.xlStockOHLC;
                // With turnover, the volume columns form their own chart group, so the candle bars
                // are taken from group 2. Without turnover, they are group 1. Falling bars use
                // Green in the first case and LightGreen in the second.
                if (IFCJJE)
                {
                    //设置K线颜色
                    ((ChartGroup)chart.ChartGroups(2)).UpBars.Border.Color = ColorTranslator.ToOle(Color.Red);
                    ((ChartGroup)chart.ChartGroups(2)).UpBars.Interior.Color = ColorTranslator.ToOle(Color.Red);
                    ((ChartGroup)chart.ChartGroups(2)).DownBars.Border.Color = ColorTranslator.ToOle(Color.Green);
                    ((ChartGroup)chart.ChartGroups(2)).DownBars.Interior.Color = ColorTranslator.ToOle(Color.Green);
                    //成交额柱子颜色
                    ((Series)chart.SeriesCollection(1)).Border.Color = GetVolColorOle();
                    ((Series)chart.SeriesCollection(1)).Interior.Color = GetVolColorOle();
                }
                else
                {
                    //设置K线颜色
                    ((ChartGroup)chart.ChartGroups(1)).UpBars.Border.Color = ColorTranslator.ToOle(Color.Red);
                    ((ChartGroup)chart.ChartGroups(1)).UpBars.Interior.Color = ColorTranslator.ToOle(Color.Red);
                    ((ChartGroup)chart.ChartGroups(1)).DownBars.Border.Color = ColorTranslator.ToOle(Color.LightGreen);
                    ((ChartGroup)chart.ChartGroups(1)).DownBars.Interior.Color = ColorTranslator.ToOle(Color.LightGreen);
                }
                #region X,Y轴
                //X 轴线属性
                Microsoft.Office.Interop.Excel.Axis x_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                x_axis.TickLabels.NumberFormat = "yy-mm-dd";
                x_axis.TickLabels.Alignment = -4108;
                x_axis.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward;
                x_axis.MajorTickMark = XlTickMark.xlTickMarkInside;
                // Category scale is used here for the same reason as the bar chart: trading days
                // are evenly spaced with no gaps.
                x_axis.CategoryType = XlCategoryType.xlCategoryScale;
                //Y轴属性
                Microsoft.Office.Interop.Excel.Axis y_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
                y_axis.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                y_axis.HasMajorGridlines = false;
                y_axis.MajorTickMark = XlTickMark.xlTickMarkInside;
                //绘图区属性
                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;
                chart.ChartArea.Font.Size = 9;
                chart.Legend.Delete();
                #endregion
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                LogHelper.Error(comEx);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 创建趋势线行情图
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="ArrayResult"></param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <param name="IFCJJE"></param>
        /// <param name="y_Type"></param>
        private void CreatQuoteChart(Worksheet sheet, object[,] ArrayResult, double _width, double _height, bool IFCJJE, ScaleType y_Type, string valueType, Dictionary<int, String> dicFundIndex, string SecuCode)
        {
            try
            {
                int rows = ArrayResult.GetLength(0);
                // With SetSourceData by columns from A2, column A supplies the categories, so
                // series n comes from column n + 1. Example: 6 columns give series 1 to 5.
                int columns = ArrayResult.GetLength(1);

                ChartObjects chartObjs = sheet.ChartObjects(Type.Missing) as ChartObjects;
                ChartObject cObj = chartObjs.Add(160, 50, _width, _height);
                Microsoft.Office.Interop.Excel.Chart chart = cObj.Chart;

                // The range runs from A2 to the last data column at row "rows". This matches data
                // written from row 1, with rows 1 and 2 as headers.
                Microsoft.Office.Interop.Excel.Range tempRange = sheet.get_Range("A2", "" + calcuation.GetColumnName(columns) + "" + rows);
                string columnName;
                for (int i = 0; i < columns; i++)
                {
                    columnName = calcuation.GetColumnName(i + 2);
                    Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                    temprange.NumberFormat = "#,##0.00";
                }

                // Unlike the candle and bar charts, the fund column offset here is always i + 2,
                // whether or not turnover is present.
                foreach (int i in dicFundIndex.Keys)
                {
                    if (dicFundIndex[i] == SecuCode)
                    {
                        columnName = calcuation.GetColumnName(i + 2);
                        Range temprange = sheet.get_Range("" + columnName + "2", "" + columnName + "" + rows + "");
                        temprange.NumberFormat = "#,##0.0000";
                    }
                }
                //设置图表数值
                chart.SetSourceData(tempRange, XlRowCol.xlColumns);
                //设置表格 数值坐标轴
                chart.set_HasAxis(XlAxisType.xlValue, XlAxisGroup.xlPrimary, true);
                //设置表格 数值坐标轴
                chart.set_HasAxis(XlAxisType.xlValue, XlAxisGroup.xlSecondary, true);
                //设置第一次折线格式类型
                ((Series)chart.SeriesCollection(1)).ChartType = XlChartType.xlLine;
                ((Series)chart.SeriesCollection(1)).Border.Color = GetMainColorOle();
                // The version string is parsed with the invariant culture. If parsing fails,
                // tmp_ExcelVersion stays 0 and the older hairline branch is used.
                double tmp_ExcelVersion;
                double.TryParse(ExcelGlobals.Application.Version.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tmp_ExcelVersion);
                //根据Excel版本设置线宽
                if (tmp_ExcelVersion < 12)
                {
                    ((Series)chart.SeriesCollection(1)).Border.Weight = XlBorderWeight.xlHairline;
                }
                else
                {
                    ((Series)chart.SeriesCollection(1)).Format.Line.Weight = 1.5f;
                }
                // The fallback palette has columns - 2 colours. GetColorOle takes from it only
                // when hsColor has no usable entry for an index.
                List<Color> tmp_ColorList = calcuation.GetColor(columns - 2, 1, 0.45f);
                //只迭代显示股票指数的列
                int stopColumns = IFCJJE ? columns - 1 : columns;
                // Example: 6 columns with turnover give stopColumns 5, so i runs 2, 3, 4.
                // GetColorOle(i / 2) gives 1, 1, 2, so a series and its following "YS" partner
                // share a colour index.
                for (int i = 2; i < stopColumns; i++)
                {
                    ArrayResult[0, i].ToString();
                    ((Series)chart.SeriesCollection(i)).ChartType = XlChartType.xlLine;
                    ((Series)chart.SeriesCollection(i)).Border.Color = GetColorOle(i / 2, tmp_ColorList);
                    ((Series)chart.SeriesCollection(i)).Border.Weight = 1.5f;
                    //excel2007 需要多加一个 LINE 曲线宽度
                    if (tmp_ExcelVersion > 11)
                    {
                        ((Series)chart.SeriesCollection(i)).Format.Line.Weight = 1.5f;
                    }
                    // Series at odd positions (3, 5, …) get a "YS" name. The price export
                    // (valueType "price") later deletes every series carrying that mark. For
                    // example, with series 2 to 5, series 3 and 5 are marked.
                    if (i % 2 != 0)
                    {
                        ((Series)chart.SeriesCollection(i)).Name = "YS" + i.ToString();
                    }
                }


                #region 成交额

                // Turnover is the last series, numbered columns - 1 because column A supplies the
                // categories. Example: 6 columns put turnover in series 5.
                if (IFCJJE)
                {
                    //取得最后一列  即成交额
                    ((Series)chart.SeriesCollection(columns - 1)).ChartType = XlChartType.xlColumnClustered;//设置类型
                    //成交额柱子颜色
                    ((Series)chart.SeriesCollection(columns - 1)).Border.Color = GetVolColorOle();
                    ((Series)chart.SeriesCollection(columns - 1)).Interior.Color = GetVolColorOle();
                    ((Series)chart.SeriesCollection(columns - 1)).Name = "成交额(百万)";
                    //用数值坐标轴 匹配某数列。
                    Microsoft.Office.Interop.Excel.Series tmp_Series = (Microsoft.Office.Interop.Excel.Series)chart.SeriesCollection(columns - 1);
                    // Turnover goes on the secondary value axis so its much larger magnitudes do
                    // not flatten the price lines on the primary axis.
                    tmp_Series.AxisGroup = Microsoft.Office.Interop.Excel.XlAxisGroup.xlSecondary;
                    // The secondary value axis was switched on above, so the turnover series can
                    // be moved onto it here.
                    Microsoft.Office.Interop.Excel.Axis axis_cjje = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);

                    axis_cjje.MajorTickMark = XlTickMark.xlTickMarkInside;
                    axis_cjje.Border.Weight = XlBorderWeight.xlHairline;
                }
                #endregion

                #region X,Y轴
                //删除指数折线名称  
                if (valueType == "price")
                {
                    // Deleting a series shifts every later series down by one, so i only advances
                    // when the current series is kept. stopColumns does not shrink as series are
                    // removed. Once i passes the last remaining series, SeriesCollection throws,
                    // and the catch ends the loop.
                    int i = 2;
                    while (i < stopColumns)
                    {
                        try
                        {
                            if (((Series)chart.SeriesCollection(i)).Name.IndexOf("YS") > -1)
                            {
                                ((Series)chart.SeriesCollection(i)).Delete();
                            }
                            else
                            {
                                i++;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error(ex);
                            break;
                        }
                    }
                }

                //X 轴线属性
                Microsoft.Office.Interop.Excel.Axis x_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                x_axis.TickLabels.NumberFormat = "yy-mm-dd";
                x_axis.TickLabels.Alignment = -4108;
                x_axis.TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationUpward;
                x_axis.MajorTickMark = XlTickMark.xlTickMarkInside;

                //Y轴属性
                Microsoft.Office.Interop.Excel.Axis y_axis = (Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
                // As in the stock charts, logarithmic scale depends on rbtn_duishu, which starts
                // disabled.
                y_axis.ScaleType = y_Type == ScaleType.Logarithmic ? XlScaleType.xlScaleLogarithmic : XlScaleType.xlScaleLinear;
                y_axis.HasMajorGridlines = false;
                //横坐标交叉在 -1000 处 即在Y轴线的下方  
                y_axis.Crosses = XlAxisCrosses.xlAxisCrossesMinimum;
                y_axis.MajorTickMark = XlTickMark.xlTickMarkInside;
                y_axis.CrossesAt = -1000;
                //绘图区属性
                chart.PlotArea.Fill.ForeColor.SchemeColor = 2;
                chart.PlotArea.Fill.BackColor.SchemeColor = 36;
                chart.PlotArea.Border.ColorIndex = 2;
                chart.ChartArea.Font.Size = 9;
                chart.Legend.Position = XlLegendPosition.xlLegendPositionBottom;
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }



        #region 颜色Helper 

        /// <summary>
        /// Example: with hsColor {"1": "255"}, index 1 returns 255. With no "1" key, the lookup
        /// yields null, ToString throws, and the catch returns colorList[1] as an OLE colour.
        /// </summary>
        private int GetColorOle(int index, List<Color> colorList)
        {
            try
            {
                // hsColor keys are the index strings read from the colour configuration. A missing
                // key or a non-integer value throws and falls back to the generated list, so index
                // must be within colorList.
                return int.Parse(hsColor[index.ToString()].ToString());
            }
            catch (Exception ex)
            {
                // Every fallback is logged as an error, so a scheme with no configured colours
                // logs once per coloured series.
                LogHelper.Error(ex);
                return ColorTranslator.ToOle(colorList[index]);
            }
        }

        private int GetVolColorOle()
        {
            try
            {
                // Key "6" holds the turnover colour. If the key is missing or invalid, light blue
                // is used.
                return int.Parse(hsColor["6"].ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return ColorTranslator.ToOle(Color.LightBlue);
            }
        }

        private int GetMainColorOle()
        {
            try
            {
                // Key "0" holds the main security's line colour. If the key is missing or invalid,
                // red is used.
                return int.Parse(hsColor["0"].ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return ColorTranslator.ToOle(Color.Red);
            }
        }

        /// <summary>
        /// Reads Color objects from hsSecuColors, not the integer strings kept in hsColor. The
        /// constructor empties that table, so without later writes both branches return their
        /// default colour.
        /// </summary>
        private Color GetColorFromCustom(string SecuType, string SecuCode)
        {
            if (SecuType == "stock")
            {
                if (hsSecuColors.ContainsKey("股票(如:000001)"))
                {
                    if (hsSecuColors["股票(如:000001)"] != null)
                    {
                        return (Color)hsSecuColors["股票(如:000001)"];
                    }
                }
                // The stock colour is stored under a fixed label key. Red is used when it is
                // absent or null.
                return Color.Red;
            }
            else
            {
                if (hsSecuColors.ContainsKey(SecuCode))
                {
                    if (hsSecuColors[SecuCode] != null)
                    {
                        return (Color)hsSecuColors[SecuCode];
                    }
                }
                // Other securities are looked up by code. White is used when the code is absent or
                // null.
                return Color.White;
            }
        }


        #endregion
        /// <summary>
        /// 设置CELL格式
        /// </summary>
        /// <param name="sheet">工作簿</param>
        /// <param name="Cell1">开始CELL</param>
        /// <param name="Cell2">结束CELL</param>
        /// <param name="FormatString">格式类型</param>
        public void SetCellFormat(Microsoft.Office.Interop.Excel.Worksheet sheet, string Cell1, string Cell2, string FormatString)
        {
            // Applies the given Excel number format to the rectangle between the two cell
            // addresses, with no checking of either address.
            Microsoft.Office.Interop.Excel.Range range = sheet.get_Range(Cell1, Cell2);
            range.NumberFormat = FormatString;
        }

        /// <summary>
        /// 上一个交易日的早盘价格
        /// </summary>
        /// <param name="dt_Quote"></param>
        /// <param name="rowIndex"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private double GetBeforeIndexPrice(DataTable dt_Quote, int rowIndex, string columnName)
        {
            // Example: rowIndex 3 reads row 2 of columnName. "12.5" gives 12.5, and an empty cell
            // gives 0.
            double tmp_BeforeIndex = 0;
            // rowIndex must be at least 1. A value that does not parse gives 0.
            double.TryParse(dt_Quote.Rows[rowIndex - 1][columnName].ToString(), out tmp_BeforeIndex);
            return tmp_BeforeIndex;
        }

        /// <summary>
        /// 股票都有序号 虚拟一个表名 进行取值
        /// </summary>
        /// <param name="Array_Code">表名</param>
        /// <param name="StartIndex">开始序号</param>
        /// <returns></returns>
        private string[] GetTableName(string[] Array_Code, int StartIndex)
        {
            // The '_' separator is what CreateDataRow_MGX, CreateDataRow_KX and CreateDataRow_QSX
            // cut at to get back the bare code.
            string[] Array_TmpTableName = new string[Array_Code.Length];
            for (int i = 0, length = Array_Code.Length; i < length; i++)
            {
                // Names take the form code_n, numbered from StartIndex. For example, {"600000"}
                // with StartIndex 1 gives "600000_1".
                Array_TmpTableName[i] = Array_Code[i] + "_" + (i + StartIndex);
            }
            return Array_TmpTableName;
        }

        #endregion

        /// <summary>
        /// RadioButton 点击事件  判断 迷你型 只能选单一证券
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RidioButtonChecked(object sender, EventArgs e)
        {
            // The handler ignores Checked. The button losing the check and the button gaining it
            // both run their case, and whichever fires last decides the enabled state.
            RadioButton rbtn = (RadioButton)sender;
            switch (rbtn.Name)
            {
                case "rbtn_Series":
                    SetButtonEnabled(true);
                    break;
                case "rbtn_LZX":
                case "rbtn_MGX":
                    SetButtonEnabled(false);
                    break;
                // Only the three chart-type buttons are wired to this handler, so this case does
                // nothing in practice.
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置按钮可用 / 不可用
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetButtonEnabled(bool isEnabled)
        {
            // Candle and bar charts take no overlays, so the overlay pool, the index boxes and the
            // percent export are switched off for them.
            securitiesPool2.Enabled = isEnabled;
            ck_SZZS.Enabled = isEnabled;
            ckSZCZ.Enabled = isEnabled;
            ckSZAG.Enabled = isEnabled;
            ckHS300.Enabled = isEnabled;
            // The price export button stays enabled for every chart type. Only the percent export
            // is tied to trend charts.
            btnImportExcel_Precent.Enabled = isEnabled;
        }

        /// <summary>
        /// 下拉框切换 判断是否自定义色系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_PSFN_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Custom colours apply only to trend charts, so the button is enabled only for the
            // custom scheme combined with trend lines.
            if (cb_PSFN.SelectedIndex == 1 && rbtn_Series.Checked == true)
            {
                //允许打开自定义设置框
                btnCustomColor.Enabled = true;
            }
            else
            {
                btnCustomColor.Enabled = false;
            }
        }

        /// <summary>
        /// 自定义设置备选方案的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCustomColor_Click(object sender, EventArgs e)
        {
            //判断是否有选择股票 根据股票的数量 显示不同的设置界面 股票数量+指数叠加数量 显示颜色
            if (SelectedIndexCount != 0 && securitiesPool1.SecuCodeCollection.Count != 0 && rbtn_Series.Checked == true)
            {
                // The colour dialog opens only for a trend chart with at least one security
                // selected.
                CustomColor customColor = new CustomColor();
                // A null hsColor would leave the dialog's own static table in place, and that
                // table would then be copied back below.
                if (hsColor != null)
                {
                    // hsColor and CustomColor.hsColor are both static. The dialog edits the same
                    // table, and the table it leaves behind becomes this form's colour table.
                    CustomColor.hsColor = hsColor;
                }
                // ShowDialog blocks until the colour dialog closes, after which its static table
                // is read back.
                customColor.ShowDialog();
                hsColor = CustomColor.hsColor;
            }
            else
            {
                // Shown when no security is selected, when the overlay total is 0, or when a
                // candle or bar chart is chosen.
                MessageBox.Show("请选择股票和指数");
                return;
            }
        }

        /// <summary>
        /// 导出行情 按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportExcel_Precent_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsRightParam())
                {
                    // With the default scheme selected, the system colours replace any custom ones
                    // before the percent export, the same as in the price export.
                    if (cb_PSFN.SelectedIndex == 0)
                    {
                        ConfigurationAdd defaultConfig = OfficeSettingsOperator.DefaultInstance.GetConfiguration("System_QuoteChartColor");
                        if (defaultConfig != null)
                        {
                            hsColor.Clear();
                            ReadColorFromConfig(defaultConfig);
                        }
                    }
                    // The same sequence as the price export. Only the Params string differs.
                    ThreadDialogWithProcess processform = new ThreadDialogWithProcess();
                    processform.Text = "正在生成行情图……";
                    ThreadInfoClass processinfo = new ThreadInfoClass();
                    processinfo.ShowForm = processform;
                    // "rate" makes the worker request DataType 2 and keep the "YS" series, because
                    // the deletion loop runs only for "price".
                    processinfo.Params = "rate";
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CreateQuoteChart), processinfo);
                    this.Close();
                    processform.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// InitializeComponent never creates components, so it stays null and only base.Dispose
        /// releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 纵坐标刻度类型
        /// </summary>
        public enum ScaleType
        {
            /// <summary>
            /// 线性
            /// </summary>
            ScaleLinear = 0,

            /// <summary>
            /// 对数
            /// </summary>
            Logarithmic = 1,
        }

        #region 组件初始化
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Shows the export pool's item count as 已选[n].
        /// </summary>
        private System.Windows.Forms.Label lblSelectedSecuCount;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnImportExcel_Price;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Ticking it adds "000300.SH" to the overlay codes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckHS300;
        /// <summary>
        /// Ticking it adds "000002.SH" to the overlay codes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckSZAG;
        /// <summary>
        /// Ticking it adds "399001.SZ" to the overlay codes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckSZCZ;
        /// <summary>
        /// Ticked in the designer, so it counts as one of the five overlay indices from the start.
        /// Ticking it adds "000001.SH".
        /// </summary>
        private System.Windows.Forms.CheckBox ck_SZZS;
        /// <summary>
        /// GetChartType maps this to "MGX". Selecting it disables the overlay controls.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_MGX;
        /// <summary>
        /// GetChartType maps this to "LZX". Selecting it disables the overlay controls.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_LZX;
        /// <summary>
        /// The designer default, mapped to "QSX". It is the only chart type that keeps overlays,
        /// custom colours and the percent export.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_Series;
        private System.Windows.Forms.RadioButton rbtn_image_middle;
        private System.Windows.Forms.RadioButton rbtn_image_Max;
        private System.Windows.Forms.RadioButton rbtn_image_custom;
        private System.Windows.Forms.RadioButton rbtn_image_small;
        /// <summary>
        /// Maximum 800, starting at 640. It stays disabled unless the custom size is chosen.
        /// </summary>
        private System.Windows.Forms.NumericUpDown num_Width;
        /// <summary>
        /// Maximum 600, starting at 480, matching the middle preset ticked in the designer.
        /// </summary>
        private System.Windows.Forms.NumericUpDown num_Height;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbtn_series_month;
        private System.Windows.Forms.RadioButton rbtn_series_week;
        private System.Windows.Forms.RadioButton rbtn_series_day;
        /// <summary>
        /// Backward adjustment, sent as AdjustFlag 2.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_hfq;
        /// <summary>
        /// Forward adjustment, sent as AdjustFlag 3.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_qfq;
        /// <summary>
        /// The designer default, sent as AdjustFlag 1.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_bfq;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Ticked by default. It controls the turnover columns, the volume chart types, DisplayType
        /// 2 and the secondary axis on trend charts.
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
        /// The export pool loads all security types and is capped at 10. Its suffixed-code table
        /// resolves names for Type 1 lookups.
        /// </summary>
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool securitiesPool1;
        /// <summary>
        /// The overlay pool loads indices only. SecuIndexChecked recomputes its cap every time the
        /// list or a built-in box changes.
        /// </summary>
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool securitiesPool2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// Linear scale, ticked by default. CreateQuoteChart tests this button alone to pick the
        /// scale.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_xian;
        /// <summary>
        /// Disabled in the designer, so it cannot be ticked from the form as built.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtn_duishu;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Index 0 reloads the system colours at each export, and index 1 uses the custom table.
        /// This index is also tested by IsRightParam and the custom-colour button.
        /// </summary>
        private System.Windows.Forms.ComboBox cb_PSFN;
        private System.Windows.Forms.Button btnCustomColor;
        /// <summary>
        /// Holds the four built-in index checkboxes.
        /// </summary>
        private System.Windows.Forms.Panel panel_Index;
        /// <summary>
        /// Disabled together with the overlay controls for candle and bar charts.
        /// </summary>
        private System.Windows.Forms.Button btnImportExcel_Precent;
        /// <summary>
        /// BeginDate and EndDate are read on the worker thread and sent in the query as yyyy-MM-dd.
        /// </summary>
        private RenreLin.UI.UserControls.Control_DateRange control_DateRange1;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
            this.securitiesPool1.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.全部证券;
            this.securitiesPool1.Location = new System.Drawing.Point(6, 31);
            this.securitiesPool1.Margin = new System.Windows.Forms.Padding(0);
            this.securitiesPool1.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.scDefined;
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
            "默认方案",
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
            this.securitiesPool2.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.指数;
            this.securitiesPool2.Location = new System.Drawing.Point(0, 64);
            this.securitiesPool2.Margin = new System.Windows.Forms.Padding(0);
            this.securitiesPool2.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.scDefined;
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

    }
}
