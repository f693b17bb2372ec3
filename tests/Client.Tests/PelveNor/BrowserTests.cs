using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using PelveNor;
using PelveNor.BaseControl;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.PelveNor
{
    /// <summary>The data browser's screens as the shell opens them (数据 menu: EM://AnalysisBrowser, EM://AnalysisMain, EM://BlockAnalysis).</summary>
    [Collection("WinForms")]
    public class BrowserTests : IDisposable
    {
        readonly ControlBaseForm main;

        public BrowserTests()
        {
            main = Client.Tests.QuateMex.QuateMexApp.Start();
            File.Copy(TestFiles.BinPath(Path.Combine("config", "ModuleTable.xml")), Path.Combine(main.ConfigDir, "ModuleTable.xml"), true);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        static void Until(Func<bool> done, string what = null)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.True(done(), what);
        }

        static bool HasIndicator(AnalysisTree tree, string code)
        {
            List<BindingType> rows = tree.treeList.DataSource as List<BindingType>;
            return rows != null && rows.Any(b => b.ID == code);
        }

        [Fact]
        public void Browser_opens_with_its_first_sheet_and_trees()
        {
            // the shell registers the block service before any page opens (else the browser polls for it); no data host answers here, so a short wait
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            App.Pump(10);
            Assert.Equal("Sheet1", browser.SelectedTabPage.Text);
            Assert.IsType<AnalysisMainControl>(browser.SelectedTabPage.Controls.Cast<Control>().Single());
            AnalysisTree tree = App.Field<AnalysisTree>(browser, "AnalysisMainTree");
            Until(() => HasIndicator(tree, "EM_STK_EPS"));
            // the sheet's menu: a left click on 加入自选股 while its list is open closes the list (mono's loop first tells the open list of the click outside it)
            var gridMenu = App.Field<DevExpress.XtraBars.PopupMenu>(browser, "pmuGridMenu");
            var blocks = App.Field<DevExpress.XtraBars.PopupMenu>(browser, "subUserBlockMenu");
            gridMenu.ShowPopup(browser.PointToScreen(System.Drawing.Point.Empty));
            blocks.AddItem(new DevExpress.XtraBars.BarButtonItem { Caption = "我的自选股" });
            ContextMenuStrip strip = App.Field<ContextMenuStrip>(gridMenu, "menu");
            var entry = (ToolStripMenuItem)strip.Items.Cast<ToolStripItem>().Single(i => i.Text == "加入自选股");
            entry.ShowDropDown();
            Assert.True(blocks.Visible);
            App.PressAsMono(strip.PointToScreen(new System.Drawing.Point(entry.Bounds.X + 10, entry.Bounds.Y + entry.Height / 2)),
                () => App.Call(entry, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0)));
            Assert.False(blocks.Visible);
            gridMenu.HidePopup();
        }

        [Fact]
        public void Sheet_takes_a_block_and_an_indicator_and_fetches_its_values()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            AnalysisTree tree = App.Field<AnalysisTree>(browser, "AnalysisMainTree");
            Until(() => HasIndicator(tree, "EM_STK_CLOSE"));
            // the block tree's answer for 上证A股 (its members), as the browser hands it to the sheet
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            members.Rows.Add("600902.SH", "样本钢铁");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            Assert.Equal(2, sheet.GridBindingSource.Rows.Count);
            // 收盘价 with the trade date as the parameter dialog hands it back (a fixed date; the catalogue's plain date means the latest day)
            Indicator closePrice = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE");
            closePrice.ParaMeters = closePrice.ParaMeters.Replace("2024-01-04", "2024-01-04 00:00:00");
            sheet.TreeListDoubleClick(closePrice, false);
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool");
            var close = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("收盘价"));
            App.Call(sheet, "BtnFetchDataItemClick", null, null);
            // 提取数据: the closing price of the parameter's trade date (2024-01-04) for each stock of the block
            Until(() => sheet.GridBindingSource.Columns.Contains(close.FieldName) && sheet.GridBindingSource.Select("SECURITYCODE = '600901.SH'")[0][close.FieldName] is double, "value");
            Assert.Equal(5.12, (double)sheet.GridBindingSource.Select("SECURITYCODE = '600901.SH'")[0][close.FieldName], 2);
            // 导出Excel: the sheet's rows under their captions, written by the host's export service as <title>_<module>.xls
            App.Pump(10);
            foreach (string old in Directory.GetFiles(Environment.CurrentDirectory, "Sheet1_*.xls")) File.Delete(old);
            App.Call(sheet, "AnalysisMainControl_ExportExcelHandler", null, EventArgs.Empty);
            string xls = File.ReadAllText(Directory.GetFiles(Environment.CurrentDirectory, "Sheet1_*.xls").Single());
            Assert.Contains("证券简称", xls);
            Assert.Contains("样本钢铁", xls);
            Assert.Contains("5.12", xls);
        }

        [Fact]
        public void Each_fetch_leaves_no_busy_count_in_the_status_bar_once_its_values_are_in()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_EPS"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            // 每股收益 and the 利润表/资产负债表 items: each a request of its own, answered while the sheet still sends the next
            foreach (string code in new[] { "EM_STK_EPS", "FC_STK_TOTALOPERATEREVE", "FC_STK_NETPROFIT", "FC_STK_TOTALASSETS", "FC_STK_TOTALLIAB" })
                sheet.TreeListDoubleClick(Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, code), false);
            string eps = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool").Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("每股收益")).FieldName;
            ToolStripStatusLabel status = App.Field<ToolStripStatusLabel>(main, "statusLabel");
            string idle = status.Text;
            for (int i = 0; i < 10; i++)
            {
                DataTable shown = sheet.GridBindingSource;
                App.Call(sheet, "BtnFetchDataItemClick", null, null);
                Until(() => sheet.GridBindingSource != shown && sheet.GridBindingSource.Columns.Contains(eps) && sheet.GridBindingSource.Rows[0][eps] is double, "value");
                Assert.Equal(1.25, (double)sheet.GridBindingSource.Rows[0][eps], 2);
                App.Pump(2);
                // 正在处理(n)... counts the requests still out: none once the values are in
                Assert.Equal(idle, status.Text);
            }
        }

        [Fact]
        public void First_sheet_fetches_a_custom_indicator_with_a_catalogue_one()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_CLOSE"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            // 我的指标 Y45 = {收盘价_1}*2 of 2024-01-04, beside 收盘价 itself
            Indicator closePrice = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE");
            closePrice.ParaMeters = closePrice.ParaMeters.Replace("2024-01-04", "2024-01-04 00:00:00");
            Indicator part = (Indicator)closePrice.Clone();
            part.NO = "{收盘价_1}";
            Indicator y45 = new Indicator();
            y45.CopyFromDefine(new DefineIndicator { IndicatorCode = "Y45", IndicatorName = "Y45", IndexType = (int)EnumIndicatorCategory.STOCK, DefaultValue = "{收盘价_1}*2", IdList = new List<Indicator> { part }, IndicatorPara = new List<global::QuateMex.Domain.ParameterObj>() });
            sheet.TreeListDoubleClick(y45, true);
            sheet.TreeListDoubleClick(closePrice, false);
            var columns = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool").Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>();
            string custom = columns.Single(c => c.Caption.Contains("Y45")).FieldName, close = columns.Single(c => c.Caption.Contains("收盘价")).FieldName;
            App.Call(sheet, "BtnFetchDataItemClick", null, null);
            Until(() => sheet.GridBindingSource.Columns.Contains(custom) && sheet.GridBindingSource.Rows[0][custom] is double, "value");
            Assert.Equal(10.24, (double)sheet.GridBindingSource.Rows[0][custom], 2);
            Assert.Equal(5.12, (double)sheet.GridBindingSource.Rows[0][close], 2);
        }

        [Fact]
        public void A_sheet_saved_as_my_template_opens_from_it_with_its_indicator_columns()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_EPS"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            Indicator closePrice = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE");
            closePrice.ParaMeters = closePrice.ParaMeters.Replace("2024-01-04", "2024-01-04 00:00:00");
            sheet.TreeListDoubleClick(closePrice, false);
            sheet.TreeListDoubleClick(Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS"), false);
            string[] saved = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool").VisibleColumns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Caption).ToArray();
            // 保存为我的模板 "T2", 确定, then the 保存成功! message
            var timer = new Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                SaveModuleForm save = Application.OpenForms.OfType<SaveModuleForm>().FirstOrDefault(f => f.Visible);
                if (save != null)
                {
                    save.ModuleName = "T2";
                    App.Call(save, "btnSubmit_Click", save, EventArgs.Empty);
                    return;
                }
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (box != null) box.BeginInvoke(box.Close);
            };
            timer.Start();
            App.Call(sheet, "btnSave_ItemClick", null, null);
            timer.Dispose();
            // 我的模版: double-click T2; its sheet has the saved columns, and a block's 提取数据 fetches them
            App.Field<EMTabControl>(browser, "emXtraTabControl1").SelectedTabPage = App.Field<EMTabPage>(browser, "UserModuleTabPage");
            var mine = App.Field<UserModuleTree>(browser, "userModuleTree1");
            DoubleClick(mine.treeList, mine.treeList.FindNodeByFieldValue("Name", "T2"));
            AnalysisMainControl opened = browser.SelectedPageControl;
            Assert.NotSame(sheet, opened);
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(opened, "gvStockPool");
            Assert.Equal(saved, view.VisibleColumns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Caption).ToArray());
            opened.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            string close = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("收盘价")).FieldName;
            App.Call(opened, "BtnFetchDataItemClick", null, null);
            Until(() => opened.GridBindingSource.Columns.Contains(close) && opened.GridBindingSource.Rows[0][close] is double, "value");
            Assert.Equal(5.12, (double)opened.GridBindingSource.Rows[0][close], 2);
        }

        [Fact]
        public void A_custom_indicator_s_changed_trade_date_is_what_its_requery_fetches()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_EPS"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            // 我的指标 Z13 = {收盘价_1}/{每股收益_1}, its parameters named as the indicator manager saves them (2024-01-03, 2023 年报)
            Indicator close = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE"), eps = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS");
            close.NO = "{收盘价_1}";
            eps.NO = "{每股收益_1}";
            var paras = new List<global::QuateMex.Domain.ParameterObj>
            {
                new global::QuateMex.Domain.ParameterObj { Name = "{收盘价_1}.交易日期(EM_STK_CLOSE.TRADEDATE)", ParaType = "1", Type = "121", Description = "交易日期", DefaultValue = "2024-01-03 00:00:00", Sign = "Equal" },
                new global::QuateMex.Domain.ParameterObj { Name = "{每股收益_1}.报告期(EM_STK_EPS.REPORTDATE)", ParaType = "1", Type = "285", Description = "报告期", DefaultValue = "2023-12-31", Sign = "Equal" },
            };
            Indicator z13 = new Indicator();
            z13.CopyFromDefine(new DefineIndicator { IndicatorCode = "Z13", IndicatorName = "Z13", IndexType = (int)EnumIndicatorCategory.STOCK, DefaultValue = "{收盘价_1}/{每股收益_1}", IdList = new List<Indicator> { close, eps }, IndicatorPara = paras });
            sheet.TreeListDoubleClick(z13, true);
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool");
            view.FocusedColumn = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("Z13"));
            App.Call(sheet, "BtnFetchDataItemClick", null, null);
            // 提取数据: 5.09 / 1.25
            Until(() => sheet.GridBindingSource.Columns.Contains(view.FocusedColumn.FieldName) && sheet.GridBindingSource.Rows[0][view.FocusedColumn.FieldName] is double, "value");
            Assert.Equal(4.072, (double)sheet.GridBindingSource.Rows[0][view.FocusedColumn.FieldName], 3);
            // 修改参数: the trade date 2024-01-04, then 确定; the column is fetched again at once
            var timer = new Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                global::LordeRex.ParameterForm.ParamsSettingFrm dialog = Application.OpenForms.OfType<global::LordeRex.ParameterForm.ParamsSettingFrm>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Stop();
                App.Field<DateTimePicker>(All(dialog).OfType<global::LordeRex.ParameterForm.StartDateParaFrm>().Single(), "datePickerBox").Value = new DateTime(2024, 1, 4);
                App.Call(dialog, "btnConfirm_Click", dialog, EventArgs.Empty);
            };
            timer.Start();
            App.Call(sheet, "ModifyAllParameters");
            timer.Dispose();
            string z = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("Z13")).FieldName;
            Until(() => sheet.GridBindingSource.Columns.Contains(z) && sheet.GridBindingSource.Rows[0][z] is double v && Math.Abs(v - 4.072) > 0.0001, "value");
            // 5.12 / 1.25: the close of 2024-01-04 over the 2023 EPS, as 提取数据 gives
            Assert.Equal(4.096, (double)sheet.GridBindingSource.Rows[0][z], 3);
        }

        [Fact]
        public void A_report_period_set_in_the_parameter_dialog_names_the_column_and_its_values()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_EPS"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("000902.SZ", "范例电子");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001006", PublishName = "深证A股" });
            sheet.TreeListDoubleClick(Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS"), false);
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool");
            // 修改参数: the custom period 2022 年报, then 最新一期 (MRQ: the latest report of each stock)
            object left = DBNull.Value;
            foreach (string choice in new[] { "2022", "radioButton2" })
            {
                view.FocusedColumn = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("每股收益"));
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) =>
                {
                    global::LordeRex.ParameterForm.ParamsSettingFrm dialog = Application.OpenForms.OfType<global::LordeRex.ParameterForm.ParamsSettingFrm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    var period = All(dialog).OfType<global::LordeRex.ParameterForm.ReportDateParaFrm>().Single();
                    if (choice == "2022")
                    {
                        var year = App.Field<DevExpress.XtraEditors.ComboBoxEdit>(period, "comboBoxYear1");
                        year.SelectedIndex = year.Properties.Items.IndexOf(2022);
                    }
                    else
                    {
                        App.Field<RadioButton>(period, choice).Checked = true;
                        App.Call(period, "radioButton_Click", App.Field<RadioButton>(period, choice), EventArgs.Empty);
                    }
                    App.Call(dialog, "btnConfirm_Click", dialog, EventArgs.Empty);
                };
                timer.Start();
                App.Call(sheet, "ModifyAllParameters");
                timer.Dispose();
                var eps = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("每股收益"));
                Assert.EndsWith(choice == "2022" ? "[报告期] 2022-12-31" : "[报告期] 最新一期", eps.Caption.TrimEnd());
                App.Call(sheet, "BtnFetchDataItemClick", null, null);
                // the fetch's own value, not the one the last fetch left in the column
                Until(() => sheet.GridBindingSource.Columns.Contains(eps.FieldName) && !Equals(sheet.GridBindingSource.Rows[0][eps.FieldName], left), choice);
                left = sheet.GridBindingSource.Rows[0][eps.FieldName];
                Assert.Equal(choice == "2022" ? 0.88 : 0.96, Convert.ToDouble(sheet.GridBindingSource.Rows[0][eps.FieldName]), 2);
            }
        }

        [Fact]
        public void Simple_browser_adds_a_double_clicked_indicator_as_a_column()
        {
            main.OpenPage("数据浏览器", "EM://AnalysisMain?modType=StockBrowser", true);
            AnalysisMain page = Assert.IsType<AnalysisMain>(main.SelectedModule);
            AnalysisTree tree = App.Field<AnalysisTree>(page, "analysisTree1");
            Until(() => HasIndicator(tree, "EM_STK_EPS"));
            AnalysisMainControl sheet = App.Field<AnalysisMainControl>(page, "analysisMainControl");
            // the keyboard wizard hands the chosen security to the page (ControlBase.SecuAsstCallBack): a row of the sheet
            Assert.True(page.SecuAsstCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" }));
            DoubleClick(tree.treeList, tree.treeList.FindNodeByFieldValue("ID", "EM_STK_EPS"));
            App.Pump(20);
            Assert.Contains(App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool").Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>(), c => c.Caption.Contains("每股收益"));
            // 提取数据 fetches the columns for the sheet's securities (收盘价 of a fixed trade date)
            Indicator closePrice = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE");
            closePrice.ParaMeters = closePrice.ParaMeters.Replace("2024-01-04", "2024-01-04 00:00:00");
            sheet.TreeListDoubleClick(closePrice, false);
            string close = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool").Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption.Contains("收盘价")).FieldName;
            App.Call(sheet, "BtnFetchDataItemClick", null, null);
            Until(() => sheet.GridBindingSource.Columns.Contains(close) && sheet.GridBindingSource.Rows[0][close] is double, "value");
            Assert.Equal(5.12, (double)sheet.GridBindingSource.Rows[0][close], 2);
            // 导出Excel: no sheet tab here, so the file is _<module>.xls
            App.Pump(10);
            foreach (string old in Directory.GetFiles(Environment.CurrentDirectory, "_*.xls")) File.Delete(old);
            App.Call(sheet, "AnalysisMainControl_ExportExcelHandler", null, EventArgs.Empty);
            Assert.Contains("5.12", File.ReadAllText(Directory.GetFiles(Environment.CurrentDirectory, "_*.xls").Single()));
        }

        [Fact]
        public void Indicator_tree_refreshed_twice_at_once_lists_each_indicator_once()
        {
            main.OpenPage("数据浏览器", "EM://AnalysisMain?modType=StockBrowser", true);
            AnalysisTree tree = App.Field<AnalysisTree>(Assert.IsType<AnalysisMain>(main.SelectedModule), "analysisTree1");
            Until(() => HasIndicator(tree, "EM_STK_EPS"));
            int count = ((List<BindingType>)tree.treeList.DataSource).Count;
            // indicator changes in a row (the indicator manager's saves): each rebind starts while the one before still loads
            for (int i = 0; i < 3; i++)
                global::DraviNix.ClientCallBack.GetInstance().UIService.ReFlashIndex();
            App.Pump(50);
            Until(() => HasIndicator(tree, "EM_STK_EPS"));
            List<BindingType> rows = (List<BindingType>)tree.treeList.DataSource;
            Assert.Equal(count, rows.Count);
            Assert.Equal(rows.Count, rows.Select(b => b.ID).Distinct().Count());
        }

        [Fact]
        public void A_new_block_takes_the_selected_row_s_stock_of_the_sorted_sheet()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            App.Pump(10);
            AnalysisMainControl sheet = browser.SelectedPageControl;
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("600901.SH", "示例银行");
            members.Rows.Add(DBNull.Value, "");
            members.Rows.Add("000902.SZ", "范例电子");
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001005", PublishName = "上证A股" });
            // 新建板块 from the second row shown after a sort by code (descending: 600901, 000902, the row without a code): its stock
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool");
            view.Columns["SECURITYCODE"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            view.FocusedRowHandle = 1;
            view.ClearSelection();
            view.SelectRow(1);
            List<string> codes = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                global::TorroVan.BlockDetails.AddBlockForm add = Application.OpenForms.OfType<global::TorroVan.BlockDetails.AddBlockForm>().FirstOrDefault(f => f.Visible);
                if (add == null) return;
                timer.Stop();
                codes = new List<string>(add.LstAddCodes);
                add.BeginInvoke(new Action(add.Close));
            };
            timer.Start();
            sheet.CreateNewUserBlock();
            timer.Dispose();
            Assert.Equal(new[] { "000902.SZ" }, codes);
        }

        [Fact]
        public void A_batch_edit_with_several_periods_for_another_column_replaces_that_column()
        {
            if (ServiceHelper.GetService<IBlockService>() == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            main.OpenPage("数据浏览器", "EM://AnalysisBrowser?modType=StockBrowser", true);
            AnalysisMainForm browser = Assert.IsType<AnalysisMainForm>(main.SelectedModule);
            Until(() => HasIndicator(App.Field<AnalysisTree>(browser, "AnalysisMainTree"), "EM_STK_EPS"));
            DataTable members = new DataTable();
            members.Columns.Add("SECURITYCODE");
            members.Columns.Add("SECURITYSHORTNAME");
            members.Rows.Add("000902.SZ", "范例电子");
            AnalysisMainControl sheet = browser.SelectedPageControl;
            sheet.BlockTreeDoubleClick(members, new BlockSectorEntity { PublishCode = "001006", PublishName = "深证A股" });
            var view = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(sheet, "gvStockPool");
            sheet.TreeListDoubleClick(Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS"), false);
            sheet.TreeListDoubleClick(Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "FC_STK_NETPROFIT"), false);
            var cols = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().ToList();
            var epsColumn = cols.Single(c => c.Caption.Contains("每股收益"));
            var other = cols.Last();
            // the user's column is 净利润; the batch dialog (修改参数) gives 每股收益 the annual reports 2022 and 2023: that
            // column becomes one per period, 净利润 stays
            sheet.SelectedColumn = other;
            sheet.SelectedColumnsList.Clear();
            sheet.SelectedColumnsList.Add(other);
            var uc = new global::LordeRex.ParameterForm.FrmDataParamUC();
            Indicator shown = (Indicator)((System.Collections.Hashtable)epsColumn.Tag)["IndicatorObj"];
            uc.InitParamFrmSetting(global::LanraVel.JSONHelper.DeserializeObject<List<global::LanraVel.ObjectParamter>>(shown.ParaMeters), (global::LordeRex.Entity.UnitCodeItem)App.Call(sheet, "InitDataParaUnit", shown));
            foreach (var p in uc.CurrentList)
                if (p.Type == "285" || p.Type == "100")
                    p.DefaultValue = new global::LordeRex.Entity.ReportDateItem { BeginYear = "2022", EndYear = "2023", ReportQuarterDate = new[] { global::LordeRex.Entity.ReportDateByQuarter.QuarterFour } };
            var item = new global::LordeRex.ParameterForm.ParamSettingItem { Column = epsColumn, FrmDataParamUC = uc };
            item.SaveParameter();
            Assert.Equal(2, item.MultiReportList.Count);
            App.Call(sheet, "ModifyParamList", new List<global::LordeRex.ParameterForm.ParamSettingItem> { item });
            cols = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().ToList();
            Assert.Contains(other, cols);
            Assert.DoesNotContain(epsColumn, cols);
            Assert.Equal(new[] { "2022-12-31", "2023-12-31" }, cols.Where(c => c.Caption.Contains("每股收益")).Select(c => c.Caption.Trim().Substring(c.Caption.Trim().Length - 10)).OrderBy(d => d).ToArray());
        }

        /// <summary>A double click on the node's text as the mouse gives it.</summary>
        static void DoubleClick(DevExpress.XtraTreeList.TreeList list, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            for (var p = node.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
            list.MakeNodeVisible(node);
            App.Pump(5);
            for (int y = 0; y < list.Height; y += 3)
                for (int x = 0; x < list.Width; x += 10)
                {
                    var hi = list.CalcHitInfo(new System.Drawing.Point(x, y));
                    if (hi.Node != node || hi.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) continue;
                    App.Call(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));
                    return;
                }
            Assert.Fail("node not shown");
        }

        [Fact]
        public void Templates_are_written_grouped_by_category_and_read_back_with_it()
        {
            string file = Path.Combine(TestFiles.NewDir(), "EMAnalysisModules.xml");
            List<AnalysisModuleModel> list = new List<AnalysisModuleModel>
            {
                new AnalysisModuleModel { Name = "银行股", Path = "a.im", DataPath = "a.dat", IndicatorType = EnumIndicatorCategory.STOCK },
                new AnalysisModuleModel { Name = "行业板块", Path = "b.im", IndicatorType = EnumIndicatorCategory.BLOCK },
                // a category the file has no group for is not written
                new AnalysisModuleModel { Name = "全部", Path = "c.im", IndicatorType = EnumIndicatorCategory.All },
            };
            AnalysisModuleXmlHandle.WriteXml(file, list);
            List<AnalysisModuleModel> read = AnalysisModuleXmlHandle.GetFromXml(file);
            Assert.Equal(new[] { "银行股", "行业板块" }, read.Select(m => m.Name).ToArray());
            // a name with an ampersand, quotes or angle brackets is written so that the file still reads back, all of it
            list.Add(new AnalysisModuleModel { Name = "银行&保险 \"<精选>\" 'A'", Path = "d.im", IndicatorType = EnumIndicatorCategory.STOCK });
            AnalysisModuleXmlHandle.WriteXml(file, list);
            Assert.Equal(new[] { "银行股", "银行&保险 \"<精选>\" 'A'", "行业板块" }, AnalysisModuleXmlHandle.GetFromXml(file).Select(m => m.Name).ToArray());
            Assert.Equal(EnumIndicatorCategory.BLOCK, AnalysisModuleXmlHandle.GetAnalysisModule("b.im", read).IndicatorType);
            Assert.Equal("a.dat", read[0].DataPath);
            // a broken file reads as no templates
            File.WriteAllText(file, "<AnalysisModules><StockModules>");
            Assert.Empty(AnalysisModuleXmlHandle.GetFromXml(file));
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void Block_comparison_after_a_changed_date_sets_the_chosen_block_beside_the_two_benchmarks()
        {
            using (BlockAnalysisForm form = new BlockAnalysisForm())
            {
                form.Show();
                App.Pump();
                ResultListControl list = App.Field<ResultListControl>(form, "resultListControl1");
                list.DataSource.Rows.Add("银行", "016001", "", "1", Guid.NewGuid().ToString(), "");
                Indicator zdf = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.BLOCK, "EM_BLK_ZDF");
                list.InsertIndexIntoList(zdf, false, new BindingType(zdf.IndicatorCode, zdf.IndicatorName, "", "0", zdf, ""));
                var tree = list.Controls.OfType<DevExpress.XtraTreeList.TreeList>().Single();
                App.Pump();
                string[] header = null;
                DataTable table = null;
                int ticks = 0;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) =>
                {
                    // 修改参数: the date 2024-01-04 in the parameter dialog, then 确定
                    global::LordeRex.ParameterForm.DataParamFrm param = Application.OpenForms.OfType<global::LordeRex.ParameterForm.DataParamFrm>().FirstOrDefault(f => f.Visible);
                    if (param != null)
                    {
                        App.Field<DateTimePicker>(All(param).OfType<global::LordeRex.ParameterForm.StartDateParaFrm>().Single(), "datePickerBox").Value = new DateTime(2024, 1, 4);
                        App.Call(param, "confirmFrm_OnSaveParameter", param, EventArgs.Empty);
                        return;
                    }
                    BlockComparison shown = Application.OpenForms.OfType<BlockComparison>().FirstOrDefault(f => f.Visible);
                    if (shown == null)
                    {
                        // a message box in its place (请选择板块和指标!) is closed, not waited on
                        Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                        if (box != null) box.BeginInvoke(box.Close);
                        return;
                    }
                    // the benchmarks' values arrive after the window shows (at most 10 s)
                    table = App.Field<DataTable>(shown, "dtSource");
                    if (table.Rows.Count == 1 && table.Rows[0][4] == DBNull.Value && ++ticks < 100) return;
                    timer.Stop();
                    header = App.Field<DevExpress.XtraGrid.Views.BandedGrid.BandedGridView>(shown, "bandedGridView1").Bands.Cast<DevExpress.XtraGrid.Views.BandedGrid.GridBand>().Select(b => b.Caption).ToArray();
                    shown.BeginInvoke(shown.Close);
                };
                timer.Start();
                App.Call(form, "btnModifyParam_Click", form, EventArgs.Empty);
                // the changed column stays one indicator; 计算 fetches the block's change on that date
                string no = list.SelectecIndicator.Values.Single().NO;
                Assert.Empty(App.WithDialogs(() => App.Call(form, "btnCalculate_Click", form, EventArgs.Empty)));
                Until(() => tree.Nodes.Count == 1 && tree.Nodes[0].GetDisplayText(no) != "", "板块涨跌幅 of 银行");
                Assert.Equal(0.59, Convert.ToDouble(list.DataSource.Rows[0][no]), 2);
                // the block's row is chosen as it shows now, then 对比
                tree.Selection.Add(tree.Nodes[0]);
                App.Call(form, "btnCompare_Click", form, EventArgs.Empty);
                timer.Dispose();
                Assert.Equal(new[] { "", "全部A股", "沪深300" }, header);
                // one row per indicator: its caption, then the chosen block's column and the benchmarks' value/deviation columns
                Assert.StartsWith("板块涨跌幅", (string)table.Rows.Cast<DataRow>().Single()["IndexName"]);
                Assert.Equal(6, table.Columns.Count);
                // 全部A股 and 沪深300 on 2024-01-04 and the block's deviation from each: (0.59 - v) / v × 100
                Assert.Equal(new[] { 0.59, 0.50, 18.0, -1.87, -131.55 }, table.Rows[0].ItemArray.Skip(1).Select(v => Math.Round(Convert.ToDouble(v), 2)));
            }
        }

        [Fact]
        public void Block_analysis_deletes_the_selected_block_then_clears_the_rest()
        {
            using (BlockAnalysisForm form = new BlockAnalysisForm())
            {
                form.Show();
                App.Pump();
                ResultListControl list = App.Field<ResultListControl>(form, "resultListControl1");
                list.DataSource.Rows.Add("银行", "016001", "", "1", Guid.NewGuid().ToString(), "");
                list.DataSource.Rows.Add("钢铁", "016002", "", "1", Guid.NewGuid().ToString(), "");
                var tree = list.Controls.OfType<DevExpress.XtraTreeList.TreeList>().Single();
                App.Pump();
                tree.Selection.Clear();
                tree.Selection.Add(tree.Nodes[1]);
                list.DeleteBlock(null, null);
                Assert.Equal(new object[] { "银行" }, tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetValue(0)));
                list.ClearBlock(null, null);
                Assert.Empty(tree.Nodes);
            }
        }

        [Fact]
        public void Block_analysis_template_opened_over_other_columns_selects_only_its_own()
        {
            using (BlockAnalysisForm form = new BlockAnalysisForm())
            {
                form.Show();
                App.Pump();
                ResultListControl list = App.Field<ResultListControl>(form, "resultListControl1");
                Indicator zdf = Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.BLOCK, "EM_BLK_ZDF");
                list.InsertIndexIntoList(zdf, false, new BindingType(zdf.IndicatorCode, zdf.IndicatorName, "", "0", zdf, ""));
                list.DataSource.Rows.Add("板块一", "BK0001", "", "1", Guid.NewGuid().ToString(), "");
                // a template holding that one column and block, as 保存为我的模板 writes it
                string dir = Path.Combine(Authentication.UserInfoDir, "BlockAnalysis");
                AnalysisModuleModel model = new AnalysisModuleModel { Path = Guid.NewGuid() + ".mod", DataPath = Guid.NewGuid() + ".dat" };
                global::PelveNor.Utils.SerializeFormatHelper.ToSaveUserModule(new AnalysisModuleUserInfo { ColumnInfo = JSONHelper.SerializeObject(new List<Indicator>(list.SelectecIndicator.Values)) }, Path.Combine(dir, model.Path));
                global::PelveNor.Utils.SerializeFormatHelper.ToSaveUserData(list.DataSource, Path.Combine(dir, model.DataPath));
                list.InsertIndexIntoList(zdf, false, new BindingType(zdf.IndicatorCode, zdf.IndicatorName, "", "0", zdf, ""));
                list.UserModuleTreeDoubleClick(model);
                var tree = list.Controls.OfType<DevExpress.XtraTreeList.TreeList>().Single();
                string[] columns = tree.Columns.Cast<DevExpress.XtraTreeList.Columns.TreeListColumn>().Select(c => c.FieldName).Where(f => f != "NAME").ToArray();
                Assert.Single(columns);
                Assert.Equal(columns, list.SelectecIndicator.Keys);
                Assert.Equal(columns, list.SelectecBindingObj.Keys);
            }
        }

        [Fact]
        public void Block_analysis_asks_for_blocks_then_indicators_before_it_fetches()
        {
            using (BlockAnalysisForm form = new BlockAnalysisForm())
            {
                form.Show();
                App.Pump();
                ResultListControl list = App.Field<ResultListControl>(form, "resultListControl1");
                Assert.Equal(new[] { "请选择板块!" }, App.WithDialogs(() => App.Call(form, "btnCalculate_Click", form, EventArgs.Empty)));
                list.DataSource.Rows.Add("板块一", "BK0001", "", "1", Guid.NewGuid().ToString(), "");
                Assert.Equal(new[] { "请选择指标!" }, App.WithDialogs(() => App.Call(form, "btnCalculate_Click", form, EventArgs.Empty)));
            }
        }
    }
}
