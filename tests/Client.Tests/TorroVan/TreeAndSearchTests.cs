using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Client.Tests.CyriTo;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using TorroVan.BlockTreeList;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>The tree controls and the search box without the data host.</summary>
    [Collection("WinForms")]
    public class TreeAndSearchTests
    {
        /// <summary>Key press on a control, as the window would pass it on.</summary>
        internal static void Key(Control control, Keys key)
        {
            control.GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        private static DataTable Blocks()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID");
            table.Columns.Add("Name");
            table.Columns.Add("ParentID");
            table.Columns.Add("Category");
            table.Rows.Add("016", "行业板块", "-100", "1");
            table.Rows.Add("016001", "银行", "016", "0");
            table.Rows.Add("016002", "钢铁", "016", "0");
            table.Rows.Add("020", "债券", "-100", "1");
            return table;
        }

        [Fact]
        public void MultiCheckTreeTicksAChildAndItsParentFollows()
        {
            using (Form form = new Form())
            {
                BlockMultiCheckTreeList tree = new BlockMultiCheckTreeList { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.EmDataSource = Blocks();
                tree.EmKeyFieldName = "ID";
                tree.EmDataMember = "Name";
                tree.EmParentFieldName = "ParentID";
                Assert.Equal(1, tree.BlockTreeBind());
                tree.treeList.ExpandAll();
                CyriToApp.Pump();

                TreeListNode industry = tree.treeList.Nodes[0];
                Assert.Equal(new[] { "行业板块", "债券" }, tree.treeList.Nodes.Cast<TreeListNode>().Select(n => (string)n.GetValue("Name")));
                tree.treeList.SetFocusedNode(industry.Nodes[0]);
                Key(tree.treeList, Keys.Space);
                Assert.Equal(CheckState.Checked, industry.Nodes[0].CheckState);
                Assert.Equal(CheckState.Indeterminate, industry.CheckState);

                tree.treeList.SetFocusedNode(industry.Nodes[1]);
                Key(tree.treeList, Keys.Space);
                Assert.Equal(CheckState.Checked, industry.CheckState);

                // 点父节点：子节点一起取消；再点只在选中/不选中之间切换
                tree.treeList.SetFocusedNode(industry);
                Key(tree.treeList, Keys.Space);
                Assert.Equal(CheckState.Unchecked, industry.Nodes[1].CheckState);
                Key(tree.treeList, Keys.Space);
                Assert.Equal(CheckState.Checked, industry.CheckState);
                Assert.Equal(CheckState.Checked, industry.Nodes[0].CheckState);
            }
        }

        /// <summary>A tree as a subclass sees it: the codes that count as checked.</summary>
        private class CheckedTree : BlockTreeList
        {
            public List<string> Codes { get { return _lstPublishCodes; } }
        }

        /// <summary>A user tree with check boxes, bound as the block manager binds it: root, 分类一 (甲, 乙), 分类二 (丙); no 0.U.</summary>
        private static CheckedTree UserTree(Form form)
        {
            CheckedTree tree = new CheckedTree { Dock = DockStyle.Fill, EmIsShowCheckedBox = true, EmKeyFieldName = "ID", EmDataMember = "Name", EmParentFieldName = "ParentID", EmKeyFieldCategory = "Category" };
            form.Controls.Add(tree);
            form.Show();
            tree.InitControl();
            Assert.Equal(1, tree.BlockTreeListBind());
            Func<string, string, string, BindingType> block = (id, name, parent) => new BindingType(id, name, parent, id.StartsWith("c") ? "1" : "0", new BlockSectorEntity { Id = id, PublishCode = id, PublishName = name }, "1");
            tree.BindSysTree(new List<BindingType> { block("-100.U", "自定义板块", ""), block("c1.U", "分类一", "-100.U"), block("a.U", "甲", "c1.U"), block("b.U", "乙", "c1.U"), block("c2.U", "分类二", "-100.U"), block("d.U", "丙", "c2.U") });
            tree.treeList.ExpandAll();
            CyriToApp.Pump();
            return tree;
        }

        private static void Tick(BlockTreeList tree, string id)
        {
            tree.treeList.SetFocusedNode(tree.SearchSpecifyTreeListNode(id));
            Key(tree.treeList, Keys.Space);
        }

        [Fact]
        public void BlockTreeCountsAHalfCheckedParentAsNotChecked()
        {
            using (Form form = new Form())
            {
                CheckedTree tree = UserTree(form);
                Tick(tree, "-100.U");
                Assert.Equal(new[] { "-100.U" }, tree.Codes);
                // 取消分类二：根半选，不再算选中
                Tick(tree, "c2.U");
                Assert.Equal(CheckState.Indeterminate, tree.treeList.Nodes[0].CheckState);
                Assert.Equal(new[] { "c1.U" }, tree.Codes);
                Tick(tree, "a.U");
                Assert.Equal(new[] { "b.U" }, tree.Codes);
            }
        }

        [Fact]
        public void BlockTreeDeletesTheFocusedBlockWhereNoDefaultBlockIs()
        {
            using (Form form = new Form())
            {
                CheckedTree tree = UserTree(form);
                tree.treeList.SetFocusedNode(tree.SearchSpecifyTreeListNode("a.U"));
                BindingType a = new BindingType("a.U", "甲", "c1.U", "0", null, "1");
                Assert.True(tree.DeleteBlock("c1.U", a, true));
                Assert.Null(tree.SearchSpecifyTreeListNode("a.U"));
            }
        }

        [Fact]
        public void SearchBoxListsMatchesAndEnterPicksOne()
        {
            using (Form form = new Form { Width = 300, Height = 400 })
            {
                FilterForm box = new FilterForm { Dock = DockStyle.Bottom, Visible = true, FilterText = "请输入查找的板块名称：" };
                form.Controls.Add(box);
                // 搜索框先显示提示文字，获得焦点时清掉
                box.DefaultNullText = box.FilterText;
                form.Show();
                var data = new List<TreeListBindData>
                {
                    new TreeListBindData { Id = "016001", Name = "银行", Key = "YH" },
                    new TreeListBindData { Id = "016002", Name = "钢铁", Key = "GT" },
                    new TreeListBindData { Id = "016003", Name = "银行II", Key = "YHII" },
                };
                box.OnTreeListDataSearched += () => data;
                string picked = null;
                box.OnFilterItemSelected += (sender, id) => picked = id;

                box.textEdit1.Focus();
                CyriToApp.Pump();
                box.textEdit1.Text = "YH";
                CyriToApp.Pump();

                TreeListFilterForm popup = box.TreeFilterForm;
                Assert.True(popup.Visible);
                // 完全匹配排在前面
                Assert.Equal(new[] { "016001", "016003" }, popup.treeListFilterControl.Seclist.Select(d => d.Id));
                Key(box.textEdit1, Keys.Down);
                Key(box.textEdit1, Keys.Enter);
                Assert.Equal("016003", picked);
                Assert.False(popup.Visible);

                // 没有匹配：列表为空，回车只收起弹出框
                picked = null;
                box.textEdit1.Text = "ZZ";
                CyriToApp.Pump();
                Assert.Empty(popup.treeListFilterControl.Seclist);
                Key(box.textEdit1, Keys.Enter);
                Assert.Null(picked);
                Assert.False(popup.Visible);
            }
        }

        [Fact]
        public void SearchTakesLowerCaseAndStepsDownAfterAScroll()
        {
            using (Form form = new Form { Width = 300, Height = 400 })
            {
                FilterForm box = new FilterForm { Dock = DockStyle.Bottom, Visible = true, FilterText = "请输入查找的板块名称：" };
                form.Controls.Add(box);
                box.DefaultNullText = box.FilterText;
                form.Show();
                var data = new List<TreeListBindData>
                {
                    new TreeListBindData { Id = "016001", Name = "银行", Key = "YH" },
                    new TreeListBindData { Id = "016003", Name = "银行II", Key = "YHII" },
                };
                for (int i = 10; i < 20; i++)
                {
                    data.Add(new TreeListBindData { Id = "0170" + i, Name = "样本" + i, Key = "YB" + i });
                }
                box.OnTreeListDataSearched += () => data;
                box.textEdit1.Focus();
                CyriToApp.Pump();

                // 小写的简拼也能查到
                box.textEdit1.Text = "yh";
                CyriToApp.Pump();
                TreeListFilterForm popup = box.TreeFilterForm;
                Assert.Equal(new[] { "016001", "016003" }, popup.treeListFilterControl.Seclist.Select(d => d.Id));

                // 12 matches, 8 a page: on the page's last row, scroll down and back, then Down goes to the next row
                box.textEdit1.Text = "Y";
                CyriToApp.Pump();
                TreeListFilterPanel list = popup.treeListFilterControl;
                Assert.Equal(12, list.Seclist.Count);
                for (int i = 0; i < 7; i++)
                {
                    Key(box.textEdit1, Keys.Down);
                }
                Assert.Equal(7, list.SelectedIndex);
                list.TrackMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                list.TrackMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Key(box.textEdit1, Keys.Down);
                Assert.Equal(8, list.SelectedIndex);
            }
        }
    }
}
