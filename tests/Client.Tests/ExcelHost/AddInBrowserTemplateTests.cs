using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelHost;
using GalraNix.Entity;
using GalraNix.Manager;
using Microsoft.Office.Interop.Excel;
using GaldaLix.OfficeTemplate;
using Dialogs = Client.Tests.TorroVan.Dialogs;
using Xunit;
using Application = System.Windows.Forms.Application;
using ZalroVo;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.ExcelHost
{
    /// <summary>
    /// The add-in's macro browser (中国宏观: the economic database in a dialog) and its Excel templates (应用模型 and the
    /// template buttons), clicked on the ribbon of the host with the add-in signed in.
    /// </summary>
    [Collection("WinForms")]
    public class AddInBrowserTemplateTests
    {
        static HostSession Open()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            new global::DorsaTec.DataQuery();
            global::TalvaTix.Connect.currentRibbonCtrl = null;
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            session.Start(null, new List<string>());
            session.Load("TalvaTix.Connect");
            return session;
        }

        static void Close(HostSession session)
        {
            session.Shutdown();
            session.Window.Close();
        }

        /// <summary>The add-in's program folder is the first program root this test process took: the templates ship there.</summary>
        static void InstallTemplates()
        {
            string installed = Path.Combine(global::GalraNix.Globals.AppGlobal.App.AppDir, "Office", "Template", "Excel");
            Directory.CreateDirectory(installed);
            foreach (string file in Directory.GetFiles(TestFiles.BinPath(Path.Combine("Office", "Template", "Excel"))))
                if (Path.GetFullPath(Path.GetDirectoryName(file)) != Path.GetFullPath(installed)) File.Copy(file, Path.Combine(installed, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// 中国宏观 opens the catalogue tree; CPI (价格指数) put in the grid and extracted, 插入Excel writes the dates and
        /// values with the indicator's header from the active cell and closes the browser.
        /// </summary>
        [Fact]
        public void MacroBrowserInsertsTheExtractedSeriesAtTheActiveCell()
        {
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = Open();
            var act = new Timer { Interval = 100 };
            act.Tick += delegate
            {
                var frm = Application.OpenForms.OfType<global::TalvaTix.MacroIndustryFrm>().FirstOrDefault(f => f.Visible);
                if (frm == null) return;
                MacroIndustryView view = frm.Controls.OfType<MacroIndustryView>().Single();
                var zones = App.Field<Dictionary<MacroDataType, IndicatorsContainer>>(view, "_dicTreeZoneMap");
                if (zones == null || !zones.ContainsKey(MacroDataType.China)) return;
                MacroIndustryList tree = zones[MacroDataType.China].tlIndicators;
                if (!(tree.treeList.DataSource is List<DetailBindingType>)) return;
                act.Stop();
                tree.LocateNodeAdd2Tempalte(MacroDataType.China, new object[] { "100201", "1002" });
                App.Pump(5);
                view.ExtratValueData();
                frm.Controls.OfType<Button>().Single(b => b.Text == "插入Excel").PerformClick();
            };
            try
            {
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("B2", Type.Missing).Select();
                act.Start();
                for (int i = 0; i < 2 && act.Enabled; i++) session.Click("btnMacroChina");
                Assert.False(act.Enabled);
                Assert.Equal("日期", sheet.get_Range("B2", Type.Missing).Value2);
                Assert.StartsWith("CPI:当月同比(上年同月=100)", (string)sheet.get_Range("C2", Type.Missing).Value2);
                Assert.Equal("2023-12", sheet.get_Range("B3", Type.Missing).Value2);
                Assert.Equal(101.7, (double)sheet.get_Range("C3", Type.Missing).Value2, 6);
                Assert.Equal(101.5, (double)sheet.get_Range("C26", Type.Missing).Value2, 6);
            }
            finally
            {
                act.Dispose();
                Close(session);
                UserManager.UserState = state;
            }
        }

        /// <summary>
        /// 应用模型 lists the installed templates (Office\Template\Excel); the WACC计算器 button opens its template as a new
        /// workbook whose formula shows its value also under manual calculation, a second copy as the next number with its own
        /// sheet tabs; a template name that is not installed opens nothing.
        /// </summary>
        [Fact]
        public void TemplatesAreListedAndOpenAsANewWorkbook()
        {
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = Open();
            InstallTemplates();
            try
            {
                session.Click("btnAppTemplate");
                session.Click("btnAppTemplate");
                var form = Application.OpenForms.OfType<global::TalvaTix.AppTemplateForm_New>().Single();
                ListView list = form.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "DDM计算器.xls", "WACC计算器.xls", "beta计算器.xls" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal));
                form.Close();

                // sign-in sets manual calculation: the template's saved value shows
                session.App.Calculation = XlCalculation.xlCalculationManual;
                session.Click("btnValueVacc");
                Workbook book = session.App.ActiveWorkbook;
                Assert.Equal("WACC计算器1", book.Name);
                Worksheet sheet = (Worksheet)book.ActiveSheet;
                Assert.Equal(0.075, (double)sheet.get_Range("B9", Type.Missing).Value2, 9);

                // a second copy is numbered 2, and the sheet tabs shown are its own
                App.Call(session.Window, "RefreshView");
                session.Click("btnValueVacc");
                Workbook copy = session.App.ActiveWorkbook;
                Assert.Equal("WACC计算器2", copy.Name);
                App.Call(session.Window, "RefreshView");
                App.Field<ToolStrip>(session.Window, "sheetTabs").Items[0].PerformClick();
                Assert.Same(copy, session.App.ActiveWorkbook);

                int count = session.App.Workbooks.Count;
                global::TalvaTix.CommandBars.CommandBarsEvents.btnExcelTemplate_Click("不存在的模板.xls");
                Assert.Equal(count, session.App.Workbooks.Count);
            }
            finally
            {
                Close(session);
                UserManager.UserState = state;
            }
        }

        /// <summary>
        /// 应用模型 → 添加到我的收藏夹 (AppContentManage with the server's record of the template) downloads it through the
        /// FTP stand-in into 我的模板; 管理我的收藏夹 lists it and will not delete the root.
        /// </summary>
        [Fact]
        public void FavouriteTemplateIsDownloadedIntoMyTemplates()
        {
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = Open();
            InstallTemplates();
            string server = TestFiles.NewDir();
            Directory.CreateDirectory(Path.Combine(server, "OfficeTemplate", "Excel"));
            File.WriteAllText(Path.Combine(server, "OfficeTemplate", "Excel", "DDM计算器.xls"), "ddm v1");
            string mine = Path.Combine(global::GalraNix.Helper.RuntimeHelper.MapRootPath(""), global::GalraNix.Const.ConstPath.OfficeUserTemplate.Replace('\\', '/'), "DDM计算器.xls");
            File.Delete(mine);
            string[] account = { JobConst.FTPAddress, JobConst.ftpUserID, JobConst.ftpPassword };
            try
            {
                using (var ftp = new global::FtpServer.FtpStandIn(server, 0, "tpl", "pw"))
                {
                    JobConst.FTPAddress = "ftp://127.0.0.1:" + ftp.Port + "/OfficeTemplate/";
                    JobConst.ftpUserID = "tpl";
                    JobConst.ftpPassword = "pw";
                    session.Click("btnAppTemplate");
                    session.Click("btnAppTemplate");
                    var form = Application.OpenForms.OfType<global::TalvaTix.AppTemplateForm_New>().Single();
                    form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => i.Text == "DDM计算器.xls").Selected = true;
                    Button[] buttons = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToArray();
                    // 确定 into the selected root 我的模板; the progress window closes itself when the download ends
                    Dialogs.Answer(buttons[0].PerformClick, f => Press(f, "确定"), f => false);
                    Assert.Equal("ddm v1", File.ReadAllText(mine));

                    string[] listed = null;
                    var texts = Dialogs.Answer(buttons[1].PerformClick, f => { listed = Dialogs.Field<TreeView>(f, "treeView1").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); return Press(f, "删除"); });
                    Assert.Contains("DDM计算器.xls", listed);
                    Assert.Equal(new[] { "我的收藏", "根目录不能删除。", "我的收藏" }, texts);
                    form.Close();
                }
            }
            finally
            {
                JobConst.FTPAddress = account[0];
                JobConst.ftpUserID = account[1];
                JobConst.ftpPassword = account[2];
                Close(session);
                UserManager.UserState = state;
            }
        }

        /// <summary>Selects the favourites tree's root node of the window and posts a click on its button of that caption.</summary>
        static bool Press(Form f, string caption)
        {
            TreeView tree = Dialogs.Field<TreeView>(f, "treeView1");
            tree.SelectedNode = tree.Nodes[0];
            Button button = f.Controls.OfType<Button>().Single(b => b.Text == caption);
            f.BeginInvoke((System.Action)button.PerformClick);
            return true;
        }
    }
}
