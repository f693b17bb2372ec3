using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using WeldaZa;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.WeldaZa
{
    [Collection("WinForms")]
    public class IndustryProfitTests
    {
        [Fact]
        public void SingleIndustryTabShowsTheIndicatorsOfAnIndustryOfTheChosenStandard()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                IndustryProfitIndex view = Assert.IsType<IndustryProfitIndex>(ModuleHost.Open(main, "EM://IndustryProfitIndex?treeType=1"));
                Assert.Equal(0, CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex);
                SingleIndustryControl single = CyriToApp.Field<SingleIndustryControl>(view, "singleIndustryControl1");
                Assert.Equal("旧标准", single.Standard);
                TreeView tree = CyriToApp.Field<TreeView>(single, "treeIndustry");
                ModuleHost.WaitFor(() => tree.Nodes.Count > 0);
                Assert.Equal(new[] { "采掘业", "制造业" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                DataTable values = single.ValueTable;
                Assert.Equal(new[] { "指标名称", "202303", "202306", "202309" }, values.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "利润总额(亿元)", "主营业务收入(亿元)", "销售利润率(%)" }, values.Rows.Cast<DataRow>().Select(r => r[0]));
                // 新标准 refills the tree and shows no industry until one is chosen (the selected 采掘业 was replaced by another)
                tree.SelectedNode = tree.Nodes[0];
                CyriToApp.Field<RadioButton>(single, "rbNew").Checked = true;
                ModuleHost.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Text == "采矿业");
                Assert.Null(single.ValueTable);
                Assert.Equal("请选择行业", CyriToApp.Field<Label>(single, "lblTitle").Text);
                main.Close();
            }
        }

        [Fact]
        public void CombinationTabAveragesTheChosenIndustriesAndNeedsTwo()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                IndustryProfitIndex view = Assert.IsType<IndustryProfitIndex>(ModuleHost.Open(main, "EM://IndustryProfitIndex?industry=N0101,N0102&index=ZB001"));
                Assert.Equal(1, CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex);
                CombinationIndustryControl combination = CyriToApp.Field<CombinationIndustryControl>(view, "combinationIndustryControl1");
                ModuleHost.WaitFor(() => combination.ValueTable != null);
                DataTable values = combination.ValueTable;
                Assert.Equal(new[] { "煤炭开采和洗选业", "石油和天然气开采业", "组合平均" }, values.Rows.Cast<DataRow>().Select(r => r[0]));
                for (int i = 1; i < values.Columns.Count; i++)
                {
                    double mean = (double.Parse(values.Rows[0][i].ToString()) + double.Parse(values.Rows[1][i].ToString())) / 2;
                    Assert.Equal(mean.ToString("F2"), values.Rows[2][i]);
                }

                CheckedListBox list = CyriToApp.Field<CheckedListBox>(combination, "listIndustry");
                list.SetItemChecked(list.CheckedIndices[1], false);
                CyriToApp.Call(combination, "btnQuery_Click", combination, EventArgs.Empty);
                Assert.Equal("请至少选择两个行业组成组合", combination.Message);
                main.Close();
            }
        }

        [Fact]
        public void LocalCachesSplitTheIndustriesByStandardOnce()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                Assert.Null(IndexBusiness.GetIndexTree());
                DataTable table = new DataTable("IND_EB_INDUSTRYNAME");
                table.Columns.Add("STR_INDUSTRYCODE");
                table.Columns.Add("STR_BIAOZHUN");
                table.Rows.Add("N01", "新标准");
                table.Rows.Add("O01", "旧标准 ");
                table.Rows.Add("X01", "其他");
                DataSet ds = new DataSet();
                ds.Tables.Add(table);
                Directory.CreateDirectory(Commons.LocalStorageRootDir);
                File.WriteAllText(Path.Combine(Commons.LocalStorageRootDir, "IND_EB_INDUSTRYNAME"), JSONHelper.SerializeObject(ds));
                try
                {
                    IndexBusiness.SetIndustry();
                    Assert.Equal("N01", IndexBusiness.NewIndustryTree.Rows.Cast<DataRow>().Single()["STR_INDUSTRYCODE"]);
                    Assert.Equal("O01", IndexBusiness.OldIndustryTree.Rows.Cast<DataRow>().Single()["STR_INDUSTRYCODE"]);
                    // already split: a changed cache is not read again
                    table.Rows.Add("N02", "新标准");
                    File.WriteAllText(Path.Combine(Commons.LocalStorageRootDir, "IND_EB_INDUSTRYNAME"), JSONHelper.SerializeObject(ds));
                    IndexBusiness.SetIndustry();
                    Assert.Equal(1, IndexBusiness.NewIndustryTree.Rows.Count);
                }
                finally
                {
                    IndexBusiness.NewIndustryTree = null;
                    IndexBusiness.OldIndustryTree = null;
                }
                main.Close();
            }
        }
    }
}
