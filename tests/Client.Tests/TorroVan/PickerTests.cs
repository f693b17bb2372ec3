using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using global::TorroVan.Comm;
using global::TorroVan.Service;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>The block tree controls and the pickers built on them, against the data host's blocks.</summary>
    [Collection("DraviNix")]
    public class PickerTests
    {
        private readonly HostFixture host;

        public PickerTests(HostFixture host)
        {
            this.host = host;
            BlockHost.Ready(host);
        }

        private static string[] Roots(BlockTreeList tree)
        {
            return tree.treeList.Nodes.Cast<TreeListNode>().Select(n => (string)n.GetValue("Name")).ToArray();
        }

        [Fact]
        public void Job3_BlockTreeShowsSystemAndUserBlocksAndLoadsMembers()
        {
            BlockHost.OnWindowThread();
            using (Form form = new Form())
            {
                BlockTreeList tree = new BlockTreeList { Dock = DockStyle.Fill, EmOnlyShowSysBlock = false, EmShowUserBlockRoot = true };
                form.Controls.Add(tree);
                form.Show();
                tree.BindSysTreeList(BlockTreeListCategory.ALL);
                Assert.Equal(new[] { "沪深市场", "行业板块", "债券", "资金板块", "基金", "自定义板块" }, Roots(tree));
                Assert.Equal("我的自选股", tree.SearchSpecifyTreeListNode("0.U").GetValue("Name"));

                // 只要债券和指数：债券板块连同其分类，沪深指数连同沪深市场
                tree.BindSysTreeList(BlockTreeListCategory.BOND, BlockTreeListCategory.INDICATOR);
                Assert.Equal(new[] { "沪深市场", "债券", "自定义板块" }, Roots(tree));
                Assert.Equal(new[] { "沪深指数" }, tree.treeList.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => (string)n.GetValue("Name")));

                object members = null;
                tree.OnGetBlockElements += (code, data) => members = data;
                tree.BindSysTreeList(BlockTreeListCategory.ALL);
                tree.TreeListItemSelected(tree.treeList, tree.SearchSpecifyTreeListNode("016006"));
                Assert.True(Dialogs.PumpUntil(() => members != null));
                Assert.Equal(new[] { "000902.SZ|范例电子", "688901.SH|拟态芯片" },
                    ((DataTable)members).Rows.Cast<DataRow>().Select(r => r["SECURITYCODE"] + "|" + r["SECURITYSHORTNAME"]));
            }
        }

        [Fact]
        public void Job5_StockSelectDialogGivesThePickedMember()
        {
            BlockHost.OnWindowThread();
            using (StockSelectForm form = new StockSelectForm())
            {
                form.Show();
                Dialogs.Pump();
                ImportByManualCtl picker = form.ImportByManualControl;
                BlockTreeList tree = Dialogs.Field<BlockTreeList>(picker, "blockTreeList");
                // 分类节点没有成分：确定只提示
                var texts = Dialogs.Answer(picker.PickFocusedElement, box => { box.Close(); return true; });
                Assert.Equal("请先在成分列表中选择一只证券。", texts.Single());
                Assert.Equal("", form.StockId);

                tree.treeList.SetFocusedNode(tree.SearchSpecifyTreeListNode("016001"));
                DevExpress.XtraGrid.Views.Grid.GridView view = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(picker, "gvElements");
                Assert.True(Dialogs.PumpUntil(() => view.RowCount > 0));
                picker.PickFocusedElement();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(new[] { "600901.SH", "示例银行" }, new[] { form.StockId, form.StockName });
            }
        }

        [Fact]
        public void Job5_SecuritiesArePickedFromABlockIntoTheSelectedList()
        {
            BlockHost.OnWindowThread();
            using (ImportByManual form = new ImportByManual())
            {
                form.OImportByManualControl.OEBlockTreeListCategoryCode = BlockTreeListCategory.BOND;
                form.Show();
                Dialogs.Pump();
                BlockTreeList tree = Dialogs.Field<BlockTreeList>(form.OImportByManualControl, "systemTreeList");
                Assert.Equal(new[] { "债券", "自定义板块" }, Roots(tree));

                tree.TreeListItemSelected(tree.treeList, tree.SearchSpecifyTreeListNode("020001"));
                DevExpress.XtraGrid.Views.Grid.GridView members = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form.OImportByManualControl, "gridView1");
                Assert.True(Dialogs.PumpUntil(() => members.RowCount > 0));
                int count = members.RowCount;
                Dialogs.Call(form.OImportByManualControl, "btnAddAll_Click", null, EventArgs.Empty);
                Dialogs.Call(form.OImportByManualControl, "btnSave_Click_1", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, form.DialogResult);
                string[] picked = form.OImportByManualControl.CurrentSectorView.ToTable().Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]).ToArray();
                Assert.Equal(count, picked.Length);
            }
        }

        [Fact]
        public void Job7_BlockCalculatorTakesACodeRepeatedInTheSecondBlock()
        {
            BlockHost.OnWindowThread();
            using (ImportByManual form = new ImportByManual())
            {
                form.Show();
                Dialogs.Pump();
                ImportByManualControl picker = form.OImportByManualControl;
                DataTable first = Utility.FormatDataTable();
                first.Rows.Add("600901.SH", "示例银行", "", "");
                first.Rows.Add("600902.SH", "样本钢铁", "", "");
                DataTable second = Utility.FormatDataTable();
                second.Rows.Add("600902.SH", "样本钢铁", "", "");
                second.Rows.Add("600902.SH", "样本钢铁", "", "");
                // 板块甲 且/减 板块乙, as picked in the calculator's tree
                typeof(ImportByManualControl).GetField("_dtCalculateData1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(picker, first);
                typeof(ImportByManualControl).GetField("_dtCalculateData2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(picker, second);
                Func<string[]> result = () => ((DataTable)Dialogs.Field<DevExpress.XtraGrid.GridControl>(picker, "gcCalculateGrid").DataSource)
                    .Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]).ToArray();
                Dialogs.Field<Control>(picker, "lblCondition").Text = "甲\"且\"乙";
                Dialogs.Call(picker, "btnCalculate_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "600902.SH" }, result());
                Dialogs.Call(picker, "btnSubtract_Click", null, EventArgs.Empty);
                Dialogs.Call(picker, "btnCalculate_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "600901.SH" }, result());
            }
        }
    }
}
