using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyriTo;
using RenreLin.ST;
using RenreLin.UI.UserControls;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// Special statistics (ribbon 债券专题统计, Code 109): the pane's topic tree, and the =EM_ST("topic") formula's
    /// table through the part's own query path, against the data stand-in's bond topics.
    /// </summary>
    [Collection("WinForms")]
    public class SpecialStatisticsTests
    {
        [Fact]
        public void Bond_pane_lists_the_topics_and_a_topic_formula_gives_its_captioned_table()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using ControlBaseForm shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            global::DorsaTec.DataQuery.ServerSysTime = new DateTime(2024, 6, 28, 10, 0, 0);
            using var form = new Form();
            var wizard = new SpecialStatisticWizard { Code = "109" };
            form.Controls.Add(wizard);
            form.Show();
            wizard.InitTreeData();
            // category 债券 > folders 债券发行 / 债券市场 > topics
            TreeNode root = App.Field<TreeView>(wizard, "treeView1").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("债券", root.Text);
            Assert.Equal(new[] { "债券发行", "债券市场" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "债券发行明细", "债券发行分类汇总" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            // the add-in answers =EM_ST off the Excel thread (FunctionUtility's batch on a pool thread): the topic's controls
            // made there must leave that thread without mono's WinForms context, or socket I/O later completed on it stalls
            var run = Task.Factory.StartNew(() => Tuple.Create(SpecialTwoArray.ReturnTwoArray("100000000090011"), SynchronizationContext.Current), TaskCreationOptions.LongRunning);
            object[,] table = run.Result.Item1;
            Assert.Null(run.Result.Item2);
            // caption row in the layout's column order, then the 12 issues; codes kept as text
            Assert.Equal(13, table.GetLength(0));
            Assert.Equal(new object[] { "债券代码", "债券简称", "债券类型" }, new[] { table[0, 0], table[0, 1], table[0, 2] });
            Assert.StartsWith("'", (string)table[1, 0]);
            Assert.Null(SpecialTwoArray.ReturnTwoArray("999999999999999"));
        }

        /// <summary>股票专题统计 (Code 102) lists its category's topics, 宏观专题统计 (120:119) those of both categories; the stock topic's formula gives the listings, the macro one's with 指标ID that indicator's rows.</summary>
        [Fact]
        public void Stock_and_macro_panes_list_their_topics_and_the_stock_topic_gives_its_table()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using ControlBaseForm shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            using var form = new Form();
            var stock = new SpecialStatisticWizard { Code = "102" };
            var macro = new SpecialStatisticWizard { Code = "120:119" };
            form.Controls.Add(stock);
            form.Controls.Add(macro);
            form.Show();
            stock.InitTreeData();
            macro.InitTreeData();
            TreeNode root = App.Field<TreeView>(stock, "treeView1").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("股票 > 股票发行 > 首发上市明细", root.Text + " > " + root.Nodes[0].Text + " > " + root.Nodes[0].Nodes[0].Text);
            Assert.Equal(new[] { "国际专题宏观 > 宏观指标 > 宏观指标数据", "行业热点专题 > 行业热点 > 行业经济指标数据" },
                App.Field<TreeView>(macro, "treeView1").Nodes.Cast<TreeNode>().Select(r => r.Text + " > " + r.Nodes[0].Text + " > " + r.Nodes[0].Nodes[0].Text));

            // the pane's formula with the parameter bar as shown (行业 left empty: its prompt is no filter)
            TreeView tree = App.Field<TreeView>(stock, "treeView1");
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            string formula = stock.specialManager1.CombinationString();
            Assert.StartsWith("=EM_ST(\"100000000020011\",", formula);
            Assert.DoesNotContain("如: 银行", formula);
            object[,] table = SpecialTwoArray.ReturnTwoArray(formula.Substring(8, formula.Length - 10).Split(new[] { "\",\"" }, StringSplitOptions.None));
            Assert.Equal(11, table.GetLength(0)); // captions + the ten stand-in A shares
            Assert.Equal(new object[] { "股票代码", "股票简称" }, new[] { table[0, 0], table[0, 1] });
            Assert.Equal("'600901.SH", Enumerable.Range(1, 10).Select(i => table[i, 0]).Single(c => Equals(c, "'600901.SH")));

            // 行业经济指标数据 with 指标ID typed: the formula's rows are that indicator's only
            tree = App.Field<TreeView>(macro, "treeView1");
            tree.SelectedNode = tree.Nodes[1].Nodes[0].Nodes[0];
            All(macro.specialManager1).OfType<global::TalreRo.Controls.SCText>().Single().txtInfo.Text = "EMI00110001";
            formula = macro.specialManager1.CombinationString();
            table = SpecialTwoArray.ReturnTwoArray(formula.Substring(8, formula.Length - 10).Split(new[] { "\",\"" }, StringSplitOptions.None));
            Assert.True(table.GetLength(0) > 2);
            Assert.All(Enumerable.Range(1, table.GetLength(0) - 1), i => Assert.Contains("EMI00110001", (string)table[i, 0]));
        }

        /// <summary>=EM_ST in a session where no 专题统计 pane was opened: the formula's layout reads its filters from the Excel parameter bar as the pane's does.</summary>
        [Fact]
        public void Topic_formula_runs_without_a_pane_opened_first()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using ControlBaseForm shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            // as at a fresh start: the parameter bar type as TalreRo registers it, no shared manager yet
            global::TalreRo.SpecialCommon.CommonService.ControlTypes["SCCompanyLnszie"] = typeof(global::TalreRo.CustomControls.SCCompanyLnszie);
            SpecialManager.StaticSpecialManager = null;
            object[,] table = SpecialTwoArray.ReturnTwoArray("100000000190011", "2023-01-01", "2023-03-31", "EMI00110002");
            Assert.Equal(4, table.GetLength(0)); // captions + January to March
        }

        /// <summary>插入 without a topic asks for one; selecting a topic shows its parameter bar (the Excel variant of the layout's SCCompanyLnszie) with the layout's filters.</summary>
        [Fact]
        public void Selecting_a_topic_shows_its_parameter_bar()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using ControlBaseForm shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            using var form = new Form();
            var wizard = new SpecialStatisticWizard { Code = "109" };
            form.Controls.Add(wizard);
            form.Show();
            wizard.InitTreeData();
            // 插入 before a topic is chosen only asks for one
            Button add = Client.Tests.TorroVan.Dialogs.Field<Button>(wizard.specialManager1, "btnadd");
            Assert.Equal(new[] { "请选择专题!" }, Client.Tests.TorroVan.Dialogs.Answer(add.PerformClick));
            TreeView tree = App.Field<TreeView>(wizard, "treeView1");
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0]; // 债券发行明细
            SCCompanyLnszieE bar = All(wizard.specialManager1).OfType<SCCompanyLnszieE>().Single();
            Assert.Equal(new[] { "发行日期", "至", "债券类型", "确定" }, bar.ScItemControl.Select(i => i.TextInfo));
            Assert.True(bar.Visible && bar.ScItemControl.All(i => i.Parent == bar));
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }
    }
}
