using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using TorroVan.BlockTreeList;
using Xunit;
using global::ZentaTix;
using global::ZentaTix.Custom.CustomControls;
using global::ZentaTix.Utility;
using Client.Tests.CyriTo;

namespace Client.Tests.ZentaTix
{
    /// <summary>Job 1: the index analysis screen, opened by the shell through its shipped module table (menu 股票 / 指数分析, EM://IndexAnalysis).</summary>
    [Collection("WinForms")]
    public class ScreenTests : IDisposable
    {
        static readonly DateTime End = new DateTime(2024, 6, 28);
        readonly ControlBaseForm main;
        readonly IndexAnalysisMain screen;

        public ScreenTests()
        {
            string root = ZentaTixApp.Use();
            Directory.CreateDirectory(Path.Combine(root, "config"));
            File.Copy(TestFiles.BinPath(Path.Combine("config", "ModuleTable.xml")), Path.Combine(root, "config", "ModuleTable.xml"));
            main = new ControlBaseForm();
            main.Show();
            main.OpenPage("指数分析", "EM://IndexAnalysis", true);
            screen = (IndexAnalysisMain)main.SelectedModule;
            IndexTree tree = CyriToApp.Field<IndexTree>(screen, "blockTreeList1");
            Until(() => tree.treeList.Nodes.Count > 0);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.True(done());
        }

        void Analysis(string category, string name)
        {
            TreeList analyses = CyriToApp.Field<TreeListBase>(screen, "tlAnalysis").treeList;
            TreeListNode parent = analyses.Nodes.Cast<TreeListNode>().Single(n => (string)n.GetValue("Name") == category);
            analyses.FocusedNode = parent.Nodes.Cast<TreeListNode>().Single(n => (string)n.GetValue("Name") == name);
            Application.DoEvents();
        }

        /// <summary>Ticks the index as a user's click does (children and parents follow); in single-select mode selects it.</summary>
        void Pick(string indexName)
        {
            IndexTree tree = CyriToApp.Field<IndexTree>(screen, "blockTreeList1");
            TreeListNode node = tree.treeList.Nodes.Cast<TreeListNode>().SelectMany(n => n.Nodes.Cast<TreeListNode>()).Single(n => (string)n.GetValue("Name") == indexName);
            if (tree.treeList.OptionsView.ShowCheckBoxes)
            {
                node.Checked = true;
                tree.TreeListAfterCheckNode(tree.treeList, new NodeEventArgs(node));
            }
            else
            {
                tree.treeList.FocusedNode = node;
                tree.treeList.Selection.Clear();
                tree.treeList.Selection.Add(node);
            }
        }

        void Fetch()
        {
            CyriToApp.Field<BarButtonItem>(screen, "btnExportData").PerformClick();
        }

        [Fact]
        public void ReturnAnalysisOfTickedIndexesIsComputedFromTheirCloses()
        {
            Analysis("时点时段分析", "收益特征");
            Pick("上证指数");
            Pick("沪深300");
            RightPartControlBase panel = screen.CurrRightControl;
            Assert.IsType<IncomeChatacterForTimePoint>(panel);
            panel.TxtEnd.DateTime = End;

            Fetch();
            Until(() => panel.ParentData != null && panel.SubData != null);

            DataRow hs300 = panel.ParentData.Select("INDEXCODE='000300'").Single();
            Assert.Equal("沪深300", hs300["INDEXNAME"]);
            Assert.Equal(ZentaTixApp.MeanWeeklyReturn("000300", End), (double)hs300[CustomQueryHelper.Constant.ColAveRR], 4);
            Assert.Equal(new[] { "600901", "600902", "600903", "600904" }, panel.SubData.Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]));
        }
        [Fact]
        public void FetchingWithNoIndexTickedIsRefused()
        {
            Analysis("时点时段分析", "风险特征");
            RightPartControlBase panel = screen.CurrRightControl;

            List<string> messages = CyriToApp.WithDialogs(Fetch);

            Assert.Contains("请勾选需要查询的指数！", messages);
            Assert.Null(panel.ParentData);
        }

        [Fact]
        public void AnEndDateBeforeTheDataGivesTheEmptyMessage()
        {
            Analysis("时点时段分析", "财务特征");
            Pick("深证成指");
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtEnd.DateTime = new DateTime(2023, 12, 29);

            panel.DicCurrentIndex2ComponentBlock = screen.GetDicCode2Block();
            DataTable data = new DataTable();

            List<string> messages = CyriToApp.WithDialogs(() => data = BLL.GetParentData(panel));

            Assert.Contains(messages, m => m.Contains("服务器获取数据为空!"));
            Assert.Null(data);
        }

        [Fact]
        public void RiskRewardPointsAreDrawnOnePerIndex()
        {
            Analysis("时点时段分析", "风险收益比");
            Pick("上证指数");
            Pick("深证成指");
            Pick("深证系列指数"); // 系统指数's group: 399901.SZ, a code with a suffix
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtEnd.DateTime = End;

            Fetch();
            Until(() => panel.TimePointChart.CurrChart.SeriesInfos != null && panel.TimePointChart.CurrChart.SeriesInfos.Count == 3);

            Assert.Equal(1.0, (double)panel.ParentData.Select("INDEXCODE='000001'").Single()[CustomQueryHelper.Constant.ColBeta], 9);
            Assert.Equal("示例成份指数", panel.ParentData.Select("INDEXCODE='399901.SZ'").Single()["INDEXNAME"]);
            // another end date brings as many rows: the chart is drawn again from them
            DataTable drawn = panel.TimePointChart.CurrChart.DataTable;
            panel.TxtEnd.DateTime = new DateTime(2024, 4, 30);
            Fetch();
            Until(() => panel.TimePointChart.CurrChart.DataTable != drawn);
        }

        [Fact]
        public void ABenchmarkPickedInTheDropDownTreeIsTheOneTheBetaIsTakenAgainst()
        {
            Analysis("时点时段分析", "风险收益比");
            Pick("上证指数");
            Pick("深证成指");
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtEnd.DateTime = End;
            TreeLookupEdit lookup = CyriToApp.Field<TreeLookupEdit>(panel, "treeLookupEdit");
            var edit = CyriToApp.Field<DevExpress.XtraEditors.PopupContainerEdit>(lookup, "popupContainerEdit1");
            TreeList tree = CyriToApp.Field<IndexTree>(lookup, "blockTreeList1").treeList;
            Until(() => tree.Nodes.Count > 0);
            TreeListNode first = tree.Nodes[0];

            // the tree binds again as the drop-down first shows it (its Load)
            edit.ShowPopup();
            Until(() => tree.Nodes.Count > 0 && tree.Nodes[0] != first);
            Assert.Equal(lookup.Font, tree.Font); // not the drop-down's larger one
            tree.FocusedNode = tree.Nodes.Cast<TreeListNode>().SelectMany(n => n.Nodes.Cast<TreeListNode>()).Single(n => (string)n.GetValue("Name") == "深证成指");

            Assert.False(edit.IsPopupOpen);
            Assert.Equal("深证成指", edit.Text);
            Fetch();
            Until(() => panel.ParentData != null);
            Assert.Equal(1.0, (double)panel.ParentData.Select("INDEXNAME='深证成指'").Single()[CustomQueryHelper.Constant.ColBeta], 9);
        }

        [Fact]
        public void SeriesShownMonthlyKeepsEachMonthsLastWeeklyPointNewestFirst()
        {
            // ticks left from a point-in-time analysis do not join the one index selected for the series
            Analysis("时点时段分析", "收益特征");
            Pick("上证指数");
            Pick("深证成指");
            Analysis("时间序列分析", "风险收益比");
            Pick("沪深300");
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtBegin.DateTime = new DateTime(2024, 3, 1);
            panel.TxtEnd.DateTime = End;
            CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(panel, "comboBoxEdit2").SelectedIndex = 2;

            Fetch();
            Until(() => panel.ParentData != null);

            Assert.Equal(new[] { "000300" }, panel.ParamCodes);
            Assert.Equal(new[] { End, new DateTime(2024, 5, 31), new DateTime(2024, 4, 30), new DateTime(2024, 3, 29) },
                panel.ParentData.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["TNDATE"]).Date));
        }

        [Fact]
        public void ASeriesPickedInTheChartsListIsShownAndAloneTicked()
        {
            Analysis("时间序列分析", "交易特征");
            Pick("上证指数");
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtBegin.DateTime = new DateTime(2024, 5, 6);
            panel.TxtEnd.DateTime = End;
            Fetch();
            Until(() => panel.ParentData != null);
            var list = CyriToApp.Field<DevExpress.XtraEditors.CheckedListBoxControl>(panel.TimeSeriesChart, "chkListIndicator");
            Until(() => list.ItemCount > 2);

            list.SelectedIndex = 2;

            Assert.Equal(new[] { 2 }, list.CheckedIndices);
            Assert.Equal(list.GetItemText(2), panel.TimeSeriesChart.CurrChart.DataTable.Columns[1].ColumnName);
        }

        [Fact]
        public void WeeklyTradeSeriesClosesOnTheQuotesClose()
        {
            Analysis("时间序列分析", "交易特征");
            Pick("上证指数");
            RightPartControlBase panel = screen.CurrRightControl;
            panel.TxtBegin.DateTime = new DateTime(2024, 1, 1);
            panel.TxtEnd.DateTime = new DateTime(2024, 1, 31);
            CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(panel, "comboBoxEdit2").SelectedIndex = 1;

            Fetch();
            Until(() => panel.ParentData != null);

            // the quote's day bar of 2024-01-05 (K线, 历史行情) closes at 3349.38: one close per security and day
            DataRow week = panel.ParentData.Rows.Cast<DataRow>().Single(r => Convert.ToDateTime(r["ENDDATE"]).Date == new DateTime(2024, 1, 5));
            Assert.Equal(3349.38, Convert.ToDouble(week["NEW"]), 2);
        }
    }
}
