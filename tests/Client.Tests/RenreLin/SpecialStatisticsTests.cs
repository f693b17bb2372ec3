using System;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using RenreLin.UI.UserControls;
using Xunit;
using Xunit.Abstractions;

namespace Client.Tests.RenreLin
{
    [Collection("WinForms")]
    public class SpecialStatisticsTests
    {
        private readonly ITestOutputHelper _out;
        public SpecialStatisticsTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Wizard_builds_the_bond_topic_tree_and_writes_the_topic_formula()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using ControlBaseForm shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            global::DorsaTec.DataQuery.ServerSysTime = new DateTime(2024, 6, 28, 10, 0, 0);
            var wizard = new SpecialStatisticWizard { Code = "109" };
            var form = new Form();
            form.Controls.Add(wizard);
            form.Show();
            wizard.InitTreeData();
            var tree = Client.Tests.CyriTo.CyriToApp.Field<TreeView>(wizard, "treeView1");
            Action<TreeNodeCollection, string> dump = null;
            dump = (ns, ind) => { foreach (TreeNode n in ns) { _out.WriteLine(ind + n.Name + " " + n.Text + " " + n.Tag); dump(n.Nodes, ind + "  "); } };
            dump(tree.Nodes, "");
            TreeNode topic = tree.Nodes.Find("100000000090011", true).Single();
            tree.SelectedNode = topic;
            Application.DoEvents();
            _out.WriteLine("formula: " + wizard.specialManager1.ConstructorString);
            var arr = global::RenreLin.ST.SpecialTwoArray.ReturnTwoArray("100000000090011");
            _out.WriteLine(arr == null ? "null" : arr.GetLength(0) + "x" + arr.GetLength(1));
        }
    }
}
