using System.Drawing;
using System.Windows.Forms;
using TreeViewEx;
using Xunit;

namespace Client.Tests.TreeViewEx
{
    [Collection("WinForms")]
    public class TreeViewExSTests
    {
        [Fact]
        public void DrawsTreeWithDefaultSelectedRowOnPlaceholderBackground()
        {
            using (var form = new Form { Width = 240, Height = 200 })
            using (var tree = new TreeViewExS { Dock = DockStyle.Fill })
            {
                tree.Nodes.Add("行情").Nodes.Add("沪深");
                tree.Nodes.Add("资讯");
                form.Controls.Add(tree);
                form.Show();
                tree.SetDefaultSelectedNode();

                using (var bmp = new Bitmap(tree.Width, tree.Height))
                {
                    tree.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                    Assert.Same(tree.Nodes[0], tree.SelectedNode);
                    Assert.Equal(Color.FromArgb(0x3C, 0x6E, 0xB4).ToArgb(), bmp.GetPixel(tree.Width - 10, 3).ToArgb());
                }
            }
        }
    }
}
