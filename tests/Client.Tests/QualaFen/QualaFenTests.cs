using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using NPOI.HSSF.UserModel;
using QualaFen.CustomControls.Controls;
using QualaFen.Models;
using QualaFen.PanelMag;
using QualaFen.Utility;
using RenviLin;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.QualaFen
{
    [Collection("WinForms")]
    public class QualaFenTests : IDisposable
    {
        private readonly ControlBaseForm main;
        private readonly string root;

        public QualaFenTests()
        {
            main = App.Start(out root);
            string from = TestFiles.BinPath(Path.Combine("stubdata", "globaldata", "NecessaryData"));
            string to = Path.Combine(root, "data", "sdata", "NecessaryData");
            Directory.CreateDirectory(to);
            File.Copy(Path.Combine(from, "ISPE_BLOCKTREE"), Path.Combine(to, "ISPE_BLOCKTREE"), true);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        private static T Wait<T>(Func<T> get) where T : class
        {
            for (int i = 0; i < 3000 && get() == null; i++)
                App.Pump(1);
            return get();
        }

        // Job 1: the tree lists the indices of ISPE_BLOCKTREE and hands back the checked ones.
        [Fact]
        public void IndexTreeReturnsCheckedIndices()
        {
            var tree = new IndexTree(true);
            main.Controls.Add(tree);
            App.Pump();
            List<TreeListNode> leaves = Wait(() =>
            {
                var all = new List<TreeListNode>();
                Action<TreeListNodes> walk = null;
                walk = nodes => { foreach (TreeListNode n in nodes) { all.Add(n); walk(n.Nodes); } };
                walk(tree.treeList.Nodes);
                var found = all.Where(n => n.GetValue("Entity") is Index && ((Index)n.GetValue("Entity")).INDEXCODE.Length > 0).ToList();
                return found.Count > 0 ? found : null;
            });
            Assert.Equal(6, leaves.Count);
            leaves.Single(n => (string)n.GetValue("Name") == "示例大盘指数").Checked = true;
            Assert.Equal(new[] { "000905.SH" }, tree.SelectIndexs.Select(i => i.INDEXCODE).ToArray());
        }

        // Job 2: each rule panel writes its choice into the index.
        [Fact]
        public void RulePanelsWriteIntoTheIndex()
        {
            var numZone = new WeightNumRuleZone();
            numZone.WeightNumRule = WeightNumRuleType.CirculationOfCapital;
            var numIndex = new WeightNumIndex();
            numZone.UpdateIndexInfo(numIndex);
            Assert.Equal(WeightNumRuleType.CirculationOfCapital, numIndex.WeightNumRule);
            Assert.Equal(10, numIndex.OtherRule.WhenAddAfterRelease);

            var percentZone = new WeightPercentRuleZone();
            percentZone.WeightPerRule = WeightPercentRuleType.CustomShare;
            var percentIndex = new WeightPercentIndex();
            percentZone.UpdateIndexInfo(percentIndex);
            Assert.Equal(WeightPercentRuleType.CustomShare, percentIndex.WeightPerRule);
            Assert.NotNull(percentIndex.RateRule);
            // A panel only takes its own kind of index.
            Assert.Throws<InvalidCastException>(() => percentZone.UpdateIndexInfo(new WeightNumIndex()));
        }

        [Fact]
        public void RuleNamesFollowTheWeightPropertiesOfAVariety()
        {
            // The rule's member name is the VarietyDynamicInfo property the weight column reads.
            Assert.Equal("CirculationOfCapital", DataTransformHelper.GetWeightName(IndexCategory.WeightNumIndex, 2));
            var record = new InOutRecord { CurrentVarietyInfo = new VarietyDynamicInfo { CurrentVariety = new Variety { VarietyCode = "600902.SH" } } };
            DataTable table = DataTransformHelper.TransformRecord2Table(new List<InOutRecord> { record }, "TotalShare");
            Assert.Equal("3200000000", table.Rows[0]["Weight"]);
            Assert.Equal("样本钢铁", record.CurrentVarietyInfo.CurrentVariety.VarietyName);
        }

        // 指数类别's drop-down rows are taller than their text in the shell's tab pages' font (mono draws no text in a shorter row).
        [Fact]
        public void CategoryListRowsFitTheirNames()
        {
            var page = new Panel { Font = new System.Drawing.Font("宋体", 9f) };
            var panel = new CustomIndexPanel();
            page.Controls.Add(panel);
            main.Controls.Add(page);
            var category = App.Field<ComboBox>(panel, "cmbCategory");
            Assert.Equal("权数类指数", category.GetItemText(IndexCategory.WeightNumIndex));
            Assert.True(category.ItemHeight > TextRenderer.MeasureText(category.GetItemText(category.Items[0]), category.Font).Height);
        }

        // Job 3: the panel creates, edits and deletes a custom index through the service.
        [Fact]
        public void PanelCreatesEditsAndDeletesAnIndex()
        {
            if (Directory.Exists(Const.SavePath)) Directory.Delete(Const.SavePath, true);
            var panel = new CustomIndexPanel();
            main.Controls.Add(panel);
            App.Pump();
            // Shorter than its page (the window's first size), the panel scrolls to its buttons.
            panel.Size = new System.Drawing.Size(780, 560);
            var save = App.Field<Button>(panel, "btnSave");
            panel.ScrollControlIntoView(save);
            Assert.InRange(save.Bottom, 0, panel.ClientSize.Height);
            string file = Path.Combine(root, "members.txt");
            File.WriteAllLines(file, new[] { "600901.SH,40", "000902.SZ,60" });
            Assert.Equal("请输入指数名称和指数代码", App.Call(panel, "SaveIndex"));
            App.Field<TextBox>(panel, "txtName").Text = "我的指数";
            App.Field<TextBox>(panel, "txtCode").Text = "MY001";
            Assert.Equal("指数没有成份", App.Call(panel, "SaveIndex"));
            Assert.Equal("", App.Call(panel, "ImportFile", file));
            Assert.Equal("", App.Call(panel, "SaveIndex"));
            var saved = (WeightNumIndex)new CustomIndexTradeService(Const.SavePath).LoadCustomIndices().Single();
            Assert.Equal(new[] { "600901.SH", "000902.SZ" }, saved.IndexIngredients);
            // the saved index is listed and shown again, its members with the imported weights
            var shown = (DataTable)App.Field<DataGridView>(panel, "gridVarieties").DataSource;
            Assert.Equal(new[] { "40", "60" }, shown.Rows.Cast<DataRow>().Select(r => r["Weight"]).ToArray());

            // Edit: the listed index is selected after saving; change its rule and save again.
            ((WeightNumRuleZone)Const.DicIndexRuleControl[IndexCategory.WeightNumIndex]).WeightNumRule = WeightNumRuleType.SamePercentageShare;
            Assert.Equal("", App.Call(panel, "SaveIndex"));
            saved = (WeightNumIndex)new CustomIndexTradeService(Const.SavePath).LoadCustomIndices().Single();
            Assert.Equal(WeightNumRuleType.SamePercentageShare, saved.WeightNumRule);

            // A new index may not take a code already used.
            App.Call(panel, "NewIndex");
            App.Field<TextBox>(panel, "txtName").Text = "另一个";
            App.Field<TextBox>(panel, "txtCode").Text = "MY001";
            App.Call(panel, "ImportFile", file);
            Assert.Equal("指数代码已存在：MY001", App.Call(panel, "SaveIndex"));

            App.Field<ListBox>(panel, "listIndices").SelectedIndex = 0;
            Assert.Equal("", App.Call(panel, "DeleteIndex"));
            Assert.Empty(new CustomIndexTradeService(Const.SavePath).LoadCustomIndices());
            Assert.Equal("请选择要删除的指数", App.Call(panel, "DeleteIndex"));
        }

        // 自定义指数 after a restart: a saved index selected again shows its saved rules, and 保存 without a change keeps its file.
        [Fact]
        public void ReopenedIndexShowsItsSavedRules_AndSavingKeepsThem()
        {
            if (Directory.Exists(Const.SavePath)) Directory.Delete(Const.SavePath, true);
            var panel = new CustomIndexPanel();
            main.Controls.Add(panel);
            string file = Path.Combine(root, "members.txt");
            File.WriteAllLines(file, new[] { "600901.SH", "000902.SZ" });
            var numZone = Const.DicIndexRuleControl[IndexCategory.WeightNumIndex];
            var percentZone = Const.DicIndexRuleControl[IndexCategory.WeightPercentIndex];
            App.Field<TextBox>(panel, "txtName").Text = "权数";
            App.Field<TextBox>(panel, "txtCode").Text = "MY001";
            App.Field<SpinEdit>(numZone, "txtCalTime").EditValue = 15m;
            App.Field<TextEdit>(numZone, "txtWhenDel").Text = "2";
            ((WeightNumRuleZone)numZone).BondPriceRule = PriceRule.CleanPrice;
            App.Call(panel, "ImportFile", file);
            Assert.Equal("", App.Call(panel, "SaveIndex"));
            App.Call(panel, "NewIndex");
            App.Field<ComboBox>(panel, "cmbCategory").SelectedItem = IndexCategory.WeightPercentIndex;
            App.Field<TextBox>(panel, "txtName").Text = "权重";
            App.Field<TextBox>(panel, "txtCode").Text = "MY002";
            App.Field<SpinEdit>(percentZone, "txtCalTime").EditValue = 10m;
            App.Field<RadioGroup>(percentZone, "rgRate").SelectedIndex = 1;
            App.Field<TextEdit>(percentZone, "txtDaysOfYear").Text = "360";
            App.Call(panel, "ImportFile", file);
            Assert.Equal("", App.Call(panel, "SaveIndex"));
            string[] files = { Path.Combine(Const.SavePath, "MY001.xml"), Path.Combine(Const.SavePath, "MY002.xml") };
            string[] saved = files.Select(File.ReadAllText).ToArray();
            Assert.Contains("T15:00:00", saved[0]);
            Assert.Contains("T10:00:00", saved[1]);

            // The restarted program: a new panel with new rule panels.
            Const.DicIndexRuleControl[IndexCategory.WeightNumIndex] = new WeightNumRuleZone();
            Const.DicIndexRuleControl[IndexCategory.WeightPercentIndex] = new WeightPercentRuleZone();
            try
            {
                panel.Dispose();
                panel = new CustomIndexPanel();
                main.Controls.Add(panel);
                var list = App.Field<ListBox>(panel, "listIndices");
                list.SelectedIndex = 0;
                var num = (WeightNumRuleZone)Const.DicIndexRuleControl[IndexCategory.WeightNumIndex];
                Assert.Equal(new object[] { 15, 2, PriceRule.CleanPrice }, new object[] { num.OtherRule.CalTime.Hour, num.OtherRule.WhenDelAferStop, num.BondPriceRule });
                Assert.Equal("", App.Call(panel, "SaveIndex"));
                list.SelectedIndex = 1;
                var percent = (WeightPercentRuleZone)Const.DicIndexRuleControl[IndexCategory.WeightPercentIndex];
                Assert.Equal(new object[] { 10, RateCategory.SimpleInterest, 360 }, new object[] { percent.OtherRule.CalTime.Hour, percent.RateRule.RateCategory, percent.RateRule.DaysOneYear });
                Assert.Equal("", App.Call(panel, "SaveIndex"));
                Assert.Equal(saved, files.Select(File.ReadAllText).ToArray());
            }
            finally
            {
                panel.Dispose();
                Const.DicIndexRuleControl[IndexCategory.WeightNumIndex].Dispose();
                Const.DicIndexRuleControl[IndexCategory.WeightPercentIndex].Dispose();
                Const.DicIndexRuleControl[IndexCategory.WeightNumIndex] = numZone;
                Const.DicIndexRuleControl[IndexCategory.WeightPercentIndex] = percentZone;
                Directory.Delete(Const.SavePath, true);
            }
        }

        // 自定义指数's 权重类 rule panel is held undisposed in Const; at exit it is finalized: Dispose(false) on the finalizer's thread.
        [Fact]
        public void PercentRuleZoneLeftToTheFinalizer_DisposesNoChildOnItsThread()
        {
            var zone = new WeightPercentRuleZone();
            main.Controls.Add(zone);
            App.Pump();
            System.Reflection.MethodInfo dispose = typeof(WeightPercentRuleZone).GetMethod("Dispose", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
            Exception error = null;
            var finalizer = new System.Threading.Thread(() =>
            {
                try { dispose.Invoke(zone, new object[] { false }); }
                catch (Exception e) { error = e; }
            });
            finalizer.Start();
            finalizer.Join();
            Assert.Null(error);
            Assert.False(App.Field<GroupControl>(zone, "groupControlWeight").IsDisposed);
            zone.Dispose();
        }

        // Job 4: constituents from a text file and from an xls file.
        [Fact]
        public void ImportsConstituentsFromTextAndXls()
        {
            string text = Path.Combine(root, "members.csv");
            File.WriteAllLines(text, new[] { "600901.SH,40", "", " 000903.SZ ,abc" });
            string message;
            List<InOutRecord> fromText = IOFileHelper.GetVarietiesByTextFile(text, ImportFileContentType.CodeWeight, ',', out message);
            Assert.Equal("", message);
            Assert.Equal(new[] { "示例银行", "测试食品" }, fromText.Select(r => r.CurrentVarietyInfo.CurrentVariety.VarietyName).ToArray());
            Assert.Equal(new[] { "40", "--" }, fromText.Select(r => r.Weight).ToArray());

            string xls = Path.Combine(root, "members.xls");
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("成份");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("代码");
            var row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue("300901.SZ");
            row.CreateCell(1).SetCellValue(25.5);
            using (var stream = File.Create(xls)) book.Write(stream);
            List<InOutRecord> fromXls = IOFileHelper.GetVarietiesByExcel(xls, ImportFileContentType.CodeWeight, out message);
            Assert.Equal("假想科技", fromXls.Single().CurrentVarietyInfo.CurrentVariety.VarietyName);
            Assert.Equal("25.5", fromXls.Single().Weight);
        }

        [Fact]
        public void ImportRefusesFilesWithoutWeightsWhenTheRuleNeedsThem()
        {
            string text = Path.Combine(root, "codes.txt");
            File.WriteAllLines(text, new[] { "600901.SH", "000903.SZ" });
            string message;
            Assert.Null(IOFileHelper.GetVarietiesByTextFile(text, ImportFileContentType.CodeWeight, ',', out message));
            Assert.Equal("文件无法导入", message);
            Assert.Null(IOFileHelper.GetVarietiesByExcel(text, ImportFileContentType.Code, out message));
            Assert.NotEqual("", message);
            // a text file that cannot be read is refused with its message (导入成份 shows it)
            Assert.Null(IOFileHelper.GetVarietiesByTextFile(Path.Combine(root, "gone.txt"), ImportFileContentType.Code, ',', out message));
            Assert.StartsWith(" 发生 I/O 错误", message);
            // a file of blank lines is refused, not read past its end
            File.WriteAllLines(text, new[] { "", "" });
            Assert.Null(IOFileHelper.GetVarietiesByTextFile(text, ImportFileContentType.Code, ',', out message));
        }

        // Job 5: MergeDataTable joins an index with its members.
        [Fact]
        public void JoinsLeaveTheCallersTablesAndKeepEveryChildRow()
        {
            var ds = new DataSet();
            DataTable index = ds.Tables.Add("Index");
            index.Columns.Add("INDEXCODE");
            index.PrimaryKey = new[] { index.Columns[0] };
            index.Rows.Add("000001");
            DataTable members = ds.Tables.Add("Members");
            members.Columns.Add("INDEXCODE");
            members.Columns.Add("SECURITYCODE");
            members.Rows.Add("000001", "600901");
            members.Rows.Add("000001", "600902");

            Assert.Equal(2, MergeDataTable.Merge(index, members, "INDEXCODE", "INDEXCODE").Rows.Count);
            Assert.Same(index, ds.Tables["Index"]);
            Assert.Same(members, ds.Tables["Members"]);

            // a keyed primary row with two members gives two rows, also when joined again on the same DataSet
            for (int i = 0; i < 2; i++)
            {
                DataTable joined = MergeDataTable.leftJoin(ds, "Index", "Members", "INDEXCODE", "INDEXCODE", new[] { "SECURITYCODE" }).Tables[0];
                Assert.Equal(new[] { "600901", "600902" }, joined.Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]));
            }
        }

        // Job 5: the server queries answer from the data stand-in's ISPE_* tables.
        [Fact]
        public void ServerQueriesReturnTheirTables()
        {
            Assert.Equal("示例大盘指数", DataRetriveHelper.GetSysIndexProperty("000905.SH").Rows[0]["INDEXNAME"]);
            var service = new CustomIndexTradeService(TestFiles.NewDir());
            DataTable inOut = service.GetCustomIndexInOutRec("000900.SH");
            Assert.Equal(new[] { "剔除", "纳入" }, inOut.Rows.Cast<DataRow>().Take(2).Select(r => r["TYPE"].ToString()).ToArray());
            DataTable history = service.GetCustomIndexHistory("000900.SH", new DateTime(2024, 1, 9));
            Assert.Equal(3, history.Rows.Count);
            Assert.Equal(3, DataRetriveHelper.GetIndexTreeData().Select("CODE <> ''").Length);
            // every index the tree offers has members for 取勾选指数成份
            foreach (Index index in BLL.GetIndexTreeSource().Select(n => (Index)n.Entity).Where(i => i.INDEXCODE.Length > 0))
                Assert.True(DataRetriveHelper.GetSysLastestVarieryBaseData(index.INDEXCODE).Select("SECURITYCODE <> ''").Length > 0, index.INDEXCODE);
            Assert.Equal(new[] { 20240108, 20240109, 20240110 }, service.GetCustomIndexTradeData("000900.SH").Select(k => k.Date).ToArray());
        }
    }
}
