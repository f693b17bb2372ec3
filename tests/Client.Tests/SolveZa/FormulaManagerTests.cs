using System.Linq;
using System.Windows.Forms;
using SolveZa.FormulaUI;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>The formula manager lists the formula library by the shipped classification.</summary>
    [Collection("WinForms")]
    public class FormulaManagerTests
    {
        [Fact]
        public void FormulaListShowsTheSystemFormulasUnderTheirTypeAndSubtype()
        {
            using (FrmFormulaList list = new FrmFormulaList())
            {
                TreeView all = (TreeView)list.Controls.Find("tvAllFormulas", true).Single();
                TreeNode technique = all.Nodes.Cast<TreeNode>().Single(n => n.Text == "技术指标");
                Assert.Contains(technique.Nodes.Cast<TreeNode>(), n => (string)n.Tag == "MACD");

                // System formulas ([S]) sit under their subtype; the user tree has none of them.
                TreeView system = (TreeView)list.Controls.Find("tvSystemFormulas", true).Single();
                TreeNode common = system.Nodes.Cast<TreeNode>().Single(n => n.Text == "技术指标").Nodes[0];
                Assert.Equal(new[] { "MA", "VOL", "MACD", "KDJ" }, common.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).Take(4));
                TreeView user = (TreeView)list.Controls.Find("tvUserFormulas", true).Single();
                Assert.DoesNotContain(user.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).SelectMany(s => s.Nodes.Cast<TreeNode>()), n => (string)n.Tag == "MA");
            }
        }
    }
}
