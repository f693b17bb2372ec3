using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using Xunit;
using ZalroVo;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.ZalroVo
{
    /// <summary>Index window, templates and the user-data sync commands on the China database with CPI in the grid.</summary>
    [Collection("WinForms")]
    public class ToolTests
    {
        /// <summary>Runs open while a timer presses the first visible button named text on each new modal window.</summary>
        static void Pressing(string text, Action open)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                ExtendXtraFrom window = top as ExtendXtraFrom;
                Button button = top == null ? null : Controls(top).OfType<Button>().FirstOrDefault(b => b.Visible && b.Text.Replace(" ", "") == text);
                if (window != null && window.BtnConfirm != null) { timer.Stop(); window.BtnConfirm.PerformClick(); }
                else if (button != null) { timer.Stop(); button.PerformClick(); }
            };
            timer.Start();
            open();
            timer.Dispose();
        }

        static System.Collections.Generic.IEnumerable<Control> Controls(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in Controls(x)) yield return y; }
        }

        [Fact]
        public void Index_window_bases_the_series_on_its_first_month()
        {
            using ControlBaseForm shell = ScreenTests.Start();
            MacroIndustryView view = ScreenTests.OpenWithCpi(shell);
            view.ExtratValueData();
            Pressing("确定", () => view.PopCalculateWindow(new IndexWindow(view)));
            view.ExtratValueData();
            // 基期 defaults to the indicator's start (2022-01, in the month format of the date box)
            Assert.Equal("CPI:当月同比(上年同月=100)[2022-01值设为100]", view.IndicatorGridDataSource[1].MacroName);
            DataTable grid = App.Field<DataTable>(view, "_valueGridDataSource");
            Assert.Equal(100, (double)grid.Rows[23][2], 6);
            Assert.Equal(101.7 / 101.5 * 100, (double)grid.Rows[0][2], 4);
        }

        /// <summary>The shell's images (the template windows take their icon from them).</summary>
        static void ShipImages(ControlBaseForm shell)
        {
            string images = TestFiles.BinPath(Path.Combine("data", "mdata", "Plugin", "Images"));
            foreach (string file in Directory.GetFiles(images, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(shell.MdataDir, "Plugin", "Images", file.Substring(images.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        [Fact]
        public void Opened_template_is_appended_to_the_grid_after_the_user_chooses_so()
        {
            using ControlBaseForm shell = ScreenTests.Start();
            ShipImages(shell);
            // the user templates of the China tree start empty (a template of the same name would be asked about)
            string folder = Path.Combine(CsmDefineFloder.LocalStorageRootDir, "China");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            MacroIndustryView view = ScreenTests.OpenWithCpi(shell);
            Pressing("确定", () => App.Call(view, "ToolStripMenuItemSavMod_Click", view, EventArgs.Empty));
            // 打开模板: double-click 我的模板, then the template; 追加模板 → 暂不记住
            int ticks = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top is BeforeOpenTemplateWindow before) { before.btnNoSaveConfig_Click(null, null); return; }
                if (!(top is global::ZalroVo.Uctrol.SaveTemplateList.OpenTempForm) || ++ticks > 1200) { top?.Close(); return; }
                var files = App.Field<global::TorroVan.BlockTreeList.TreeListBase>(top, "fileTreeList").treeList;
                var node = files.FindNodeByFieldValue("Name", "中国宏观数据库") ?? files.FindNodeByFieldValue("Name", "我的模板");
                if (node == null) return;
                files.FocusedNode = node;
                App.Call(top, "fileTreeList_MouseDoubleClick", files, null);
            };
            timer.Start();
            App.Call(view, "barOpenTemplateItem_ItemClick", view, null);
            for (int i = 0; i < 3000 && view.IndicatorGridDataSource.Count < 2; i++) App.Pump(1);
            timer.Dispose();
            Directory.Delete(folder, true);
            Assert.Equal(new[] { "EMM00072301", "EMM00072301" }, view.IndicatorGridDataSource.Select(m => m.OldMacroID));
        }

        [Fact]
        public void A_template_saved_under_a_new_name_beside_a_stored_one_gets_the_next_number()
        {
            using ControlBaseForm shell = ScreenTests.Start();
            ShipImages(shell);
            string folder = Path.Combine(CsmDefineFloder.LocalStorageRootDir, "China");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            MacroIndustryView view = ScreenTests.OpenWithCpi(shell);
            Pressing("确定", () => App.Call(view, "ToolStripMenuItemSavMod_Click", view, EventArgs.Empty));
            // the second save reads the first one's stored path, joined with "/" under mono
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var save = Application.OpenForms.OfType<global::ZalroVo.Uctrol.SaveTemplateList.CollectionTemplate>().FirstOrDefault(f => f.Visible);
                if (save == null) return;
                timer.Stop();
                save.Collections.textBox1.Text = "R18U";
                save.Collections.button2.PerformClick();
            };
            timer.Start();
            App.Call(view, "ToolStripMenuItemSavMod_Click", view, EventArgs.Empty);
            string[] files = Directory.GetFiles(folder, "*.edb").Select(Path.GetFileName).OrderBy(f => f).ToArray();
            string config = File.ReadAllText(Path.Combine(folder, "Templates.xml"));
            Directory.Delete(folder, true);
            Assert.Equal(new[] { "0.edb", "1.edb" }, files);
            Assert.Contains("<Template name=\"R18U\" path=\"1.edb\"/><Template name=\"中国宏观数据库\" path=\"0.edb\"/>", config);
        }

        [Fact]
        public void Time_set_to_the_last_six_observations_keeps_six_rows()
        {
            using ControlBaseForm shell = ScreenTests.Start();
            MacroIndustryView view = ScreenTests.OpenWithCpi(shell);
            view.ExtratValueData();
            // 设置日期 works on the selected indicators
            var indicators = App.Field<DevExpress.XtraGrid.Views.Grid.GridView>(view, "gvIndicators");
            indicators.FocusedRowHandle = 0;
            indicators.SelectRow(0);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                TimeSetWindow window = Application.OpenForms.OfType<TimeSetWindow>().FirstOrDefault(f => f.Visible);
                if (window == null) return;
                timer.Stop();
                App.Field<DevExpress.XtraEditors.CheckEdit>(window, "rbtnTimeTypeLast").Checked = true;
                App.Field<DevExpress.XtraEditors.SpinEdit>(window, "spinLast").Value = 6;
                App.Call(window, "btnConfirm_Click", window, EventArgs.Empty);
            };
            timer.Start();
            App.Call(view, "btnSetTime_ItemClick", view, null);
            timer.Dispose();
            DataTable grid = App.Field<DataTable>(view, "_valueGridDataSource");
            Assert.Equal(6, grid.Rows.Count);
            Assert.Equal("2023-12", grid.Rows[0][0]);
            // the chart of the six months ticks its yyyy-MM axis by month (ticked by day it showed 2023-07 twice)
            App.Field<EMTabControl>(view, "xtraTabControl2").SelectedTabPageIndex = 1;
            App.Pump(5);
            var chart = App.Field<global::EmGraph.EMChart.EMChart>(view.PaintChartControl, "EMChart_Chart");
            Assert.Equal(ZedGraph.DateUnit.Month, App.Field<ZedGraph.ZedGraphControl>(chart, "_zed").GraphPane.XAxis.Scale.MajorUnit);
        }

        [Fact]
        public void Same_named_template_folders_under_two_folders_keep_their_own_templates()
        {
            CsmDefineFloder.GetConfigDir(MacroDataType.Copper);
            string root = CsmDefineFloder.TempletePath.UserTempleteObjPath;
            foreach (string top in new[] { "A", "B" })
            {
                Directory.CreateDirectory(Path.Combine(root, top, "X"));
                File.WriteAllText(Path.Combine(root, top, "X", top + "1.edb"), "");
            }
            CsmDefineFloder.TempleteType = ETempleteType.User;
            try
            {
                var list = CsmDefineFloder.LoadListToTreeList(null);
                foreach (string top in new[] { "A", "B" })
                {
                    var x = list.Single(b => b.ID == list.Single(f => f.Name == top + "1").ParentID);
                    Assert.Equal(top, list.Single(b => b.ID == x.ParentID).Name);
                }
            }
            finally
            {
                CsmDefineFloder.TempleteType = ETempleteType.Default;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Template_config_keeps_a_template_that_follows_a_folder_and_escapes_names()
        {
            var list = new System.Collections.Generic.List<global::LanraVel.BindingType>
            {
                new global::LanraVel.BindingType("1", "宏观", "0", "0", null, "0"),
                new global::LanraVel.BindingType("2", "价格", "1", "0", null, "0"),
                new global::LanraVel.BindingType("3", "CPI", "2", "1", "u\\1.edb", "1"),
                new global::LanraVel.BindingType("4", "M2 \"M1\" <M0>", "1", "1", "u\\2.edb", "1"),
            };
            string xml = global::ZalroVo.DAL.TemplateRetriver.Serialize(list);
            Assert.Equal("<Root><Templates name=\"宏观\"><Templates name=\"价格\"><Template name=\"CPI\" path=\"1.edb\"/></Templates>"
                + "<Template name=\"M2 &quot;M1&quot; &lt;M0&gt;\" path=\"2.edb\"/></Templates></Root>", xml);
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("M2 \"M1\" <M0>", doc.GetElementsByTagName("Template")[1].Attributes["name"].Value);
        }

        [Fact]
        public void Saved_template_reads_back_and_travels_through_the_sync_commands()
        {
            using ControlBaseForm shell = ScreenTests.Start();
            ShipImages(shell);
            if (Directory.Exists(Path.Combine(CsmDefineFloder.LocalStorageRootDir, "China"))) Directory.Delete(Path.Combine(CsmDefineFloder.LocalStorageRootDir, "China"), true);
            MacroIndustryView view = ScreenTests.OpenWithCpi(shell);
            // 模板另存为 → 确定 writes the grid's indicators as a user template of the China tree
            Pressing("确定", () => App.Call(view, "ToolStripMenuItemSavMod_Click", view, EventArgs.Empty));
            string folder = Path.Combine(CsmDefineFloder.LocalStorageRootDir, "China");
            string template = Directory.GetFiles(folder, "*.edb").Single();
            Assert.Equal("EMM00072301", CsmDefineFloder.DeSerializeMacroIndicator(template, MacroDataType.China).Single().OldMacroID);
            // the shipped system template (data\sdata\China: Templates.xml naming 1.edb) is listed for the Choice模板 tab
            string system = Path.Combine(ConstValues.App.SdataDir, "China");
            Directory.CreateDirectory(system);
            foreach (string file in Directory.GetFiles(TestFiles.BinPath(Path.Combine("data", "sdata", "China")))) File.Copy(file, Path.Combine(system, Path.GetFileName(file)), true);
            var shipped = Assert.Single(global::ZalroVo.DAL.TemplateRetriver.GetTemplateData(MacroDataType.China, ETempleteType.System), b => b.Name == "CPI与M2");
            Assert.Equal(new[] { "EMM00072301", "EMM00634721" }, CsmDefineFloder.DeSerializeMacroIndicator((string)shipped.Entity, MacroDataType.China).Select(i => i.OldMacroID));
            // a double-click on it in the Choice模板 tab opens it once (twice asked 追加模板/替换模板 twice)
            var zone = App.Field<System.Collections.Generic.Dictionary<MacroDataType, global::ZalroVo.Uctrol.IndicatorsContainer>>(view, "_dicTreeZoneMap")[MacroDataType.China];
            zone.xtraTabControl1.SelectedTabPageIndex = 3;
            var list = zone.TlGaoModel.treeList;
            for (int i = 0; i < 3000 && list.FindNodeByFieldValue("Name", "CPI与M2") == null; i++) App.Pump(1);
            int opened = 0;
            zone.TlGaoModel.GetIndicators = node => opened++;
            list.FocusedNode = list.FindNodeByFieldValue("Name", "CPI与M2");
            App.Call(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Equal(1, opened);
            Directory.Delete(system, true);

            // upload packs the template files; the host's download reply for the type the view registered writes them back
            var sync = new IndicatorsUserInfoService();
            string command = sync.GetCommand();
            byte[] saved = File.ReadAllBytes(template);
            Directory.Delete(folder, true);
            string completed = null;
            global::DraviNix.ClientUserDataSync.UserDataSyncCompletedHandler done = r => completed = r;
            global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += done;
            global::DraviNix.ClientCallBack.GetInstance().Receive(new global::DraviNix.ProcessMessage { RequestType = "USERDATAOPTIONS", RequestString = "IndicatorsUserInfoService\r\n2\r\n" + command });
            for (int i = 0; i < 3000 && completed == null; i++) App.Pump(1);
            global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= done;
            Assert.Equal("IndicatorsUserInfoService", completed);
            Assert.Equal(saved, File.ReadAllBytes(template));
            Assert.False(sync.SetCommand("false"));
            Assert.False(sync.SetCommand("a#b#c"));
        }
    }
}
