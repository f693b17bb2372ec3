using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using LanraVel;
using RenmeDor;
using ZenraBex;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.RenmeDor
{
    /// <summary>The yield-curve screens (收益率曲线, 报价深度分析) as the shell opens them; the curves are computed by the data stand-in.</summary>
    [Collection("WinForms")]
    public class CurveJobTests
    {
        static ControlBaseForm Start()
        {
            string root;
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules>\n" +
                "  <Module key=\"TermStructureMain\" type=\"RenmeDor.TermStructureMain, RenmeDor\" />\n" +
                "  <Module key=\"QuotedPricesOfBonds\" type=\"RenmeDor.QuotedPricesOfBonds, RenmeDor\" />\n" +
                "  <Module key=\"CashBond\" type=\"RenmeDor.CashBond, RenmeDor\" />\n" +
                "</Modules>\n");
            string bondData = Path.Combine(root, "data", "mdata", "BondData");
            Directory.CreateDirectory(bondData);
            foreach (string f in Directory.GetFiles(TestFiles.BinPath(Path.Combine("data", "mdata", "BondData"))))
                File.Copy(f, Path.Combine(bondData, Path.GetFileName(f)));
            string cashBond = Path.Combine(root, "config", "CashBond");
            Directory.CreateDirectory(cashBond);
            foreach (string f in Directory.GetFiles(TestFiles.BinPath(Path.Combine("config", "CashBond"))))
                File.Copy(f, Path.Combine(cashBond, Path.GetFileName(f)));
            Authentication.IsDebtMember = true;
            return main;
        }

        static DataTable Shown(UCGridTableView grid)
        {
            return grid.GridControl.DataSource as DataTable;
        }

        [Fact]
        public void TermStructureShowsTheFirstCurvesLastYieldsAndExportsWeeklyAverages()
        {
            using (ControlBaseForm main = Start())
            {
                TermStructureMain view = Assert.IsType<TermStructureMain>(ModuleHost.Open(main, "EM://TermStructureMain"));
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource") != null);
                DataTable curve = CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource");
                // the first leaf of CurvesTreeList.dat, on the last data day on or before yesterday
                Assert.Equal(new[] { 0.25, 0.5, 1, 2, 3, 5, 7, 10, 15, 20, 30 }, curve.Rows.Cast<DataRow>().Select(r => (double)r[0]));
                DateTime shown = CyriToApp.Field<DateEdit>(view, "dateEdit").DateTime.Date;
                Assert.True(shown < DateTime.Today && shown.DayOfWeek != DayOfWeek.Saturday && shown.DayOfWeek != DayOfWeek.Sunday);
                // the open calendar moves by the arrow keys (Up a week back, Right a day on); Enter takes the day
                // (the page's own Enter, 提取数据, does not run then with the old date, whose answer would reset the box)
                DateEdit date = CyriToApp.Field<DateEdit>(view, "dateEdit");
                date.ShowPopup();
                var popup = (System.Windows.Forms.Control)typeof(PopupBaseEdit).GetField("dropDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(date);
                foreach (System.Windows.Forms.Keys k in new[] { System.Windows.Forms.Keys.Up, System.Windows.Forms.Keys.Right, System.Windows.Forms.Keys.Enter })
                {
                    System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(popup.Handle, 0x100, (IntPtr)(int)k, IntPtr.Zero);
                    popup.PreProcessMessage(ref m);
                }
                CyriToApp.Pump(50);
                Assert.Equal(shown.AddDays(-6), date.DateTime.Date);
                // and lets go of mono's keyboard capture: the box takes the next keys (the page's Enter)
                Assert.Null(typeof(System.Windows.Forms.Application).GetProperty("KeyboardCapture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
                // the 数据 tab shows the grid below its key-year bar
                CyriToApp.Field<EMTabControl>(view, "xtraTabChart").SelectedTabPageIndex = 1;
                Assert.Same(CyriToApp.Field<EMTabPage>(view, "xtraTabPage4"), CyriToApp.Field<UCGridTableView>(view, "ucGridTermStructure").Parent);

                // a day before the first curve date: 该日期没有数据
                CyriToApp.Field<DateEdit>(view, "dateEdit").DateTime = new DateTime(2026, 1, 5);
                List<string> messages = CyriToApp.WithDialogs(() => { CyriToApp.Call(view, "barButtonExtractData_ItemClick", null, null); CyriToApp.Pump(150); });
                Assert.Contains(messages, m => m.Contains("该日期没有数据"));

                // the history-data wizard: one curve, terms 1 and 2 years, weekly averages of two weeks
                using (TermStructureHistoryData wizard = new TermStructureHistoryData(view))
                {
                    TreeList tree = CyriToApp.Field<global::TorroVan.BlockTreeList.TreeListBase>(view, "curvesTreeList").treeList;
                    CyriToApp.Field<ListBoxControl>(wizard, "listBoxSelected").Items.Add(new CurveNode(tree.FindNodeByFieldValue("Code", "CBGZ01")));
                    CyriToApp.Call(wizard, "SetCurves");
                    CyriToApp.Field<DateEdit>(wizard, "dateEdit1").DateTime = new DateTime(2026, 11, 30);
                    CyriToApp.Field<DateEdit>(wizard, "dateEdit2").DateTime = new DateTime(2026, 12, 11);
                    CyriToApp.Field<SpinEdit>(wizard, "spinEdit1").Value = 1;
                    CyriToApp.Field<SpinEdit>(wizard, "spinEdit2").Value = 2;
                    CyriToApp.Field<ComboBoxEdit>(wizard, "comboBoxEdit1").SelectedIndex = 4;
                    CyriToApp.Field<RadioGroup>(wizard, "radioGroup1").SelectedIndex = 1;
                    CyriToApp.Field<RadioGroup>(wizard, "radioGroup2").SelectedIndex = 1;
                    DataTable export = (DataTable)CyriToApp.Call(wizard, "TransferData", CyriToApp.Call(wizard, "GetDataSet"), false);
                    Assert.Equal(new object[] { "银行间固定利率国债收益率曲线(到期) --单位: 年", "2026-12-11", "2026-12-04" }, export.Rows[0].ItemArray);
                    Assert.Equal(new object[] { "1.00", "1.6963", "1.6834" }, export.Rows[1].ItemArray);
                    Assert.Equal(new object[] { "2.00", "1.8787", "1.8572" }, export.Rows[2].ItemArray);
                }
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void TermStructureKeepsACurvesTermsBeyondTheReferencesLastTerm()
        {
            using (ControlBaseForm main = Start())
            {
                TermStructureMain view = Assert.IsType<TermStructureMain>(ModuleHost.Open(main, "EM://TermStructureMain"));
                // reference terms 1, 2 and 3 years; the other curve at 1 and 5 years
                DataTable points = new DataTable();
                foreach (string column in new[] { "code", "term", "yield" })
                    points.Columns.Add(column);
                DataRow[] reference = { points.Rows.Add("A", "1", "2.1"), points.Rows.Add("A", "2", "2.2"), points.Rows.Add("A", "3", "2.3") };
                DataRow[] other = { points.Rows.Add("B", "1", "2.5"), points.Rows.Add("B", "5", "2.9") };
                DataTable shown = new DataTable();
                for (int i = 0; i < 4; i++)
                    shown.Columns.Add("c" + i, typeof(object));
                typeof(TermStructureMain).GetField("m_TermStructureDataSource", CyriToApp.Private).SetValue(view, shown);
                CyriToApp.Call(view, "SetTermStructureDisplaySource", reference, other, 1);
                Assert.Equal(new[] { "1", "2", "3", "5" }, shown.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                Assert.Equal("2.9", shown.Rows[3][2].ToString());
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void TermStructureSaveTemplateAddsToTheSavedTemplatesBeforeMyTemplatesIsShown()
        {
            using (ControlBaseForm main = Start())
            {
                string file = UserModuleTree.BASE_PATH + UserModuleTree.TEMPLATE_FILE;
                Directory.CreateDirectory(UserModuleTree.BASE_PATH);
                File.WriteAllText(file, JSONHelper.SerializeObject(new List<TermStructureModule> { new TermStructureModule { Id = "a", Name = "YC25A" } }));
                TermStructureMain view = Assert.IsType<TermStructureMain>(ModuleHost.Open(main, "EM://TermStructureMain"));
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource") != null);
                // 保存模板 without showing 我的模板: the dialog names the second sheet, the file keeps YC25A
                string name = null;
                Action<string> save = saveAs => CyriToApp.WhileOpen<SaveModule>(() => CyriToApp.WhileOpen<EMMessageBoxForm>(() => CyriToApp.Call(view, "barButtonSaveTemp_ItemClick", null, null), box => { }),
                    dialog => { name = dialog.ModuleName; dialog.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = saveAs; dialog.DialogResult = System.Windows.Forms.DialogResult.OK; });
                Func<List<TermStructureModule>> saved = () => JSONHelper.DeserializeObject<List<TermStructureModule>>(File.ReadAllText(file));
                save("YC25D");
                Assert.Equal("Sheet2", name);
                Assert.Equal(new[] { "YC25A", "YC25D" }, saved().Select(m => m.Name));
                // YC25D opened from 我的模板, the date changed, YC25E saved: YC25D keeps its dates in the file
                UserModuleTree tree = CyriToApp.Field<UserModuleTree>(view, "_userModuleTree");
                tree.CurrentNode = CyriToApp.Field<global::TorroVan.BlockTreeList.TreeListBase>(tree, "_myTreeList").treeList.FindNodeByFieldValue("Name", "YC25D");
                CyriToApp.Call(view, "_userModuleTree_ShowSelectModuleEvent");
                CyriToApp.Pump(50);
                DateTime[] dates = saved()[1].TermStructureModel.Select(m => m.LoadDate).ToArray();
                CyriToApp.Field<DateEdit>(view, "dateEdit").DateTime = dates[0].AddDays(-7);
                CyriToApp.WithDialogs(() => { CyriToApp.Call(view, "barButtonExtractData_ItemClick", null, null); CyriToApp.Pump(50); });
                save("YC25E");
                Assert.Equal(dates, saved()[1].TermStructureModel.Select(m => m.LoadDate));
                Assert.Equal(dates[0].AddDays(-7), saved()[2].TermStructureModel[0].LoadDate);
                File.Delete(file);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void DeepAnalysisTicksTheFirstBondShowsItsQuotesOverTheCurveAndFindsBondsByCode()
        {
            using (ControlBaseForm main = Start())
            {
                QuotedPricesOfBonds view = Assert.IsType<QuotedPricesOfBonds>(ModuleHost.Open(main, "EM://QuotedPricesOfBonds"));
                UCGridTableView direction = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView2_FangXiang");
                ModuleHost.WaitFor(() => Shown(direction) != null && CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource") != null);
                DataTable bonds = Shown(CyriToApp.Field<UCGridTableView>(view, "ucGridTableView1"));
                // the trailer row (the data date) is dropped; the first bond by code is ticked
                Assert.Equal(10, bonds.Rows.Count);
                Assert.Equal(new[] { "240001.IB" }, bonds.Select("isChecked = true").Select(r => r["emCode"].ToString()));
                // its best buy (highest price) and best sell (lowest price) quotes; plain averages of its two buy quotes
                Assert.Equal(new[] { "示例银行A|买入|1.6163", "示例证券C|卖出|1.5813" },
                    Shown(direction).Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + ((float)r[3]).ToString("f4")));
                Assert.Equal("1.6213", ((float)bonds.Rows.Find("240001.IB")["buyYtm"]).ToString("f4"));
                // the reference curve: the default curve's points, key terms as two-decimal years
                Assert.Equal(11, CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource").Rows.Count);
                Assert.StartsWith("0.25,0.50,1.00,2.00", CyriToApp.Field<string>(view, "_keyYearValues"));

                // keys typed into the code box stay in the box (the page takes every other key as its own)
                ButtonEdit code = CyriToApp.Field<ButtonEdit>(view, "buttonBondCode");
                System.Windows.Forms.Message key = System.Windows.Forms.Message.Create(code.MaskBox.Handle, 0x100, (IntPtr)(int)System.Windows.Forms.Keys.D9, IntPtr.Zero);
                Assert.False(code.MaskBox.PreProcessMessage(ref key));
                // a code not in the list is reported, a listed one is ticked and its quotes asked for
                view.SecurityCallBack(new Security { EmCode = "999999.IB" });
                Assert.True(CyriToApp.Field<LabelControl>(view, "lblShowNoCode").Visible);
                view.SecurityCallBack(new Security { EmCode = "240010.IB" });
                UCGridTableView detail = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView3_MingXi");
                ModuleHost.WaitFor(() => Shown(detail) != null && Shown(detail).Rows.Count == 2);
                Assert.Equal(new[] { "240001.IB", "240010.IB" }, bonds.Select("isChecked = true").Select(r => r["emCode"].ToString()).OrderBy(c => c));
                Assert.Equal("240010.IB", CyriToApp.Field<string>(view, "_currentBondCode"));

                // averages weighted by the quoted amounts (1000 at 1.6163, 2000 at 1.6263)
                CyriToApp.Field<ComboBoxEdit>(view, "cmbJunJiaJiSuanFangShi").SelectedIndex = 1;
                UCGridTableView list = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(list) != bonds);
                Assert.Equal("1.6230", ((float)Shown(list).Rows.Find("240001.IB")["buyYtm"]).ToString("f4"));

                // an end year not above the start year is refused
                CyriToApp.Field<SpinEdit>(view, "spStartNianXian").Value = 5;
                List<string> messages = CyriToApp.WithDialogs(() => CyriToApp.Field<SpinEdit>(view, "spEndNianXian").Value = 5);
                Assert.Equal(new[] { "结束年限小于等于开始年限" }, messages);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void DeepAnalysisCrosshairLeavesTheChartsGraphicsUsable()
        {
            using (ControlBaseForm main = Start())
            {
                QuotedPricesOfBonds view = Assert.IsType<QuotedPricesOfBonds>(ModuleHost.Open(main, "EM://QuotedPricesOfBonds"));
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(view, "m_TermStructureDataSource") != null);
                DevExpress.XtraCharts.ChartControl chart = CyriToApp.Field<DevExpress.XtraCharts.ChartControl>(view, "chartStructure");
                CyriToApp.Call(view, "InitCross");
                // the first paint with the cursor inside the plot area draws the crosshair
                int x = (view.CHART_LEFT_PIXEL + view.CHART_RIGHT_PIXEL) / 2, y = (view.CHART_TOP_PIXEL + view.CHART_BOTTOM_PIXEL) / 2;
                CyriToApp.Call(view, "chartStructure_MouseMove", chart, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, x, y, 0));
                using (var bitmap = new System.Drawing.Bitmap(chart.Width, chart.Height))
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    CyriToApp.Call(view, "chartStructure_CustomPaint", chart, new DevExpress.XtraCharts.CustomPaintEventArgs(g, chart.ClientRectangle));
                    // the chart goes on drawing with its Graphics after the handler
                    g.DrawLine(System.Drawing.Pens.Black, 0, 0, 1, 1);
                }
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void DeepAnalysisTakesAPartialDateTypedWithEnter()
        {
            using (ControlBaseForm main = Start())
            {
                QuotedPricesOfBonds view = Assert.IsType<QuotedPricesOfBonds>(ModuleHost.Open(main, "EM://QuotedPricesOfBonds"));
                UCGridTableView list = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(list) != null);
                DataTable first = Shown(list);
                // "12/10" and Enter (the page reloads on the date box's PreviewKeyDown): the day of this year is asked for and kept
                DateEdit date = CyriToApp.Field<DateEdit>(view, "dateEdit1");
                date.MaskBox.Text = "12/10";
                System.Windows.Forms.Message enter = System.Windows.Forms.Message.Create(date.MaskBox.Handle, 0x100, (IntPtr)(int)System.Windows.Forms.Keys.Enter, IntPtr.Zero);
                date.MaskBox.PreProcessControlMessage(ref enter);
                ModuleHost.WaitFor(() => Shown(list) != first);
                CyriToApp.Pump(20);
                Assert.Equal(new DateTime(DateTime.Today.Year, 12, 10), date.DateTime.Date);
                // 价格类型's text (not typed in) clicked while its list is open closes the list (mono's loop first tells the open list of the click outside it)
                ComboBoxEdit priceType = CyriToApp.Field<ComboBoxEdit>(view, "cmbJiaGeLeiXing");
                priceType.ShowPopup();
                CyriToApp.PressAsMono(priceType.MaskBox.PointToScreen(new System.Drawing.Point(5, 5)),
                    () => CyriToApp.Call(priceType.MaskBox, "OnMouseDown", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0)));
                CyriToApp.Pump(5);
                Assert.False(priceType.IsPopupOpen);
            }
        }

        [Fact]
        public void DeepAnalysisAnswersForTheAskedDateAndTheDateBoxKeepsIt()
        {
            using (ControlBaseForm main = Start())
            {
                QuotedPricesOfBonds view = Assert.IsType<QuotedPricesOfBonds>(ModuleHost.Open(main, "EM://QuotedPricesOfBonds"));
                UCGridTableView list = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView1");
                UCGridTableView direction = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView2_FangXiang");
                ModuleHost.WaitFor(() => Shown(list) != null && Shown(direction) != null);
                DataTable first = Shown(list), firstDirection = Shown(direction);
                // 提取数据 for a day before the quote day (2026-12-14): the box keeps the day, the bonds have no quotes (sent as the largest Float)
                DateEdit date = CyriToApp.Field<DateEdit>(view, "dateEdit1");
                date.DateTime = new DateTime(2026, 12, 10);
                CyriToApp.Call(view, "btn_GetData_Click", null, EventArgs.Empty);
                ModuleHost.WaitFor(() => Shown(list) != first && Shown(direction) != firstDirection);
                Assert.Equal(new DateTime(2026, 12, 10), date.DateTime.Date);
                Assert.Equal(float.MaxValue, Shown(list).Rows.Find("240001.IB")["buyYtm"]);
                // the 买入/卖出 panel keeps the detail's Float no-quote value (shown as --), not +∞
                Assert.Equal(new object[] { float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue },
                    Shown(direction).Rows.Cast<DataRow>().SelectMany(r => new[] { r[2], r[3] }));
                // 导出 writes -- for the no-quote cells and for 240010's missing last deal, as the screen shows
                string file = Path.GetFullPath("深度分析.xls");
                File.Delete(file);
                try
                {
                    CyriToApp.Call(view, "btn_Export_Click", null, EventArgs.Empty);
                    string html = File.ReadAllText(file);
                    // the cells go in the order of the caption row (买入, 卖出, then 买卖报价差/中债净价估值: price, yield): 中债净价估值 over cnbPrice and cnbYtm
                    Assert.Contains("<td>剩余年限</td><td>平均买入报价</td><td>利差</td><td>平均买入报价</td><td>利差</td><td>平均卖出报价</td><td>利差</td><td>平均卖出报价</td><td>利差</td><td>买卖报价差</td><td>中债净价估值</td><td>买卖报价差</td><td>中债净价估值</td>", html);
                    Assert.Contains("<td>240001.IB</td><td>24附息国债01</td><td>0.6000</td>" + string.Concat(Enumerable.Repeat("<td>--</td>", 9)) + "<td>100.8895</td><td>--</td><td>1.5963</td>", html);
                    Assert.Contains("<td>2.4247</td><td>--</td><td>--</td><td>--</td><td>--</td></tr>", html);
                    // the captions are the only header: no row of the table's own column names under them
                    Assert.DoesNotContain("<th>buyPrice</th>", html);
                }
                finally
                {
                    File.Delete(file);
                }
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void HistoricQuotesShowTheIndicatorsOfLishibaojiaXmlForTheChosenDays()
        {
            using (ControlBaseForm main = Start())
            {
                CashBond view = Assert.IsType<CashBond>(ModuleHost.Open(main, "EM://CashBond"));
                CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex = 4;
                LiShiBaoJia history = CyriToApp.Field<LiShiBaoJia>(view, "liShiBaoJia");
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(history, "ucGridTableView1");
                // the tab first asks for the last week; its buttons are off until that answer (rows or none) is bound
                DevExpress.XtraBars.BarButtonItem getData = CyriToApp.Field<DevExpress.XtraBars.BarButtonItem>(history, "btn_GetData");
                ModuleHost.WaitFor(() => getData.Enabled);
                CyriToApp.Field<DateEdit>(history, "dateEditStart").DateTime = new DateTime(2026, 12, 1);
                CyriToApp.Field<DateEdit>(history, "dateEditEnd").DateTime = new DateTime(2026, 12, 2);
                CyriToApp.Call(history, "QueryData");
                ModuleHost.WaitFor(() => Shown(grid) != null && Shown(grid).Rows.Count == 3);
                Assert.Equal(new[] { "240901.IB", "240901.IB", "240902.IB" }, Shown(grid).Rows.Cast<DataRow>().Select(r => r["emCode"].ToString()).OrderBy(c => c));
                // captions from the template; the unticked 剩余年限 is not shown
                string[] captions = grid.GridView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(c => c.Visible).Select(c => c.Caption).ToArray();
                Assert.Contains("报价日期", captions);
                Assert.Contains("收益率差(BP)", captions);
                Assert.DoesNotContain("剩余年限", captions);
                // typed text in 截至日期 is taken on Enter: emptying the box or a partial date changes nothing before
                DateEdit end = CyriToApp.Field<DateEdit>(history, "dateEditEnd");
                end.MaskBox.Text = string.Empty;
                end.MaskBox.Text = "2026-12-1";
                Assert.Equal(new DateTime(2026, 12, 2), end.DateTime);
                CyriToApp.Call(end.MaskBox, "OnKeyDown", new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter));
                Assert.Equal(new DateTime(2026, 12, 1), end.DateTime);
                Assert.Equal(new DateTime(2026, 12, 1), CyriToApp.Field<DateEdit>(history, "dateEditStart").DateTime);
                // a whole date is taken as typed (提取数据 reads the box without Enter)
                end.MaskBox.Text = "2026-12-03";
                Assert.Equal(new DateTime(2026, 12, 3), end.DateTime);
                // a whole date that the page resets (an end from today on becomes yesterday) shows the page's date
                end.MaskBox.Text = DateTime.Today.AddDays(5).ToString("yyyy-MM-dd");
                Assert.Equal(DateTime.Today.AddDays(-1), end.DateTime.Date);
                Assert.Equal(DateTime.Today.AddDays(-1), DateTime.Parse(end.MaskBox.Text));
                CyriToApp.Pump(100);
            }
        }
    }
}
