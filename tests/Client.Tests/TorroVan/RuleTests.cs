using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using LanraVel;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using global::TorroVan.Comm;
using global::TorroVan.Service;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>The rules the block screens keep: names, deletions and the other open trees.</summary>
    [Collection("DraviNix")]
    public class RuleTests
    {
        private readonly HostFixture host;
        private readonly BlockService service;

        public RuleTests(HostFixture host)
        {
            this.host = host;
            service = BlockHost.Ready(host);
        }

        private BindingType NewBlock(string name, params string[] members)
        {
            BlockSectorEntity entity = new BlockSectorEntity { Id = Guid.NewGuid() + ".U", PublishName = name, ParentCode = BlockService.USER_ROOT_ID, CategoryCode = "1" };
            BindingType block = new BindingType(entity.Id, name, BlockService.USER_ROOT_ID, "0", entity, "1");
            DataTable elements = Utility.FormatDataTable();
            foreach (string member in members)
            {
                elements.Rows.Add(member, member, "", "1");
            }
            Assert.True(service.AddBlockTreeElementData(block, elements));
            return block;
        }

        private static BlockManageMain Manager(Form form)
        {
            BlockManageMain main = new BlockManageMain { Dock = DockStyle.Fill };
            form.Controls.Add(main);
            form.Show();
            Dialogs.Pump();
            return main;
        }

        private static bool Ok(Form box)
        {
            box.AcceptButton.PerformClick();
            return true;
        }

        [Fact]
        public void DefaultBlockStaysAndADeletedBlockGoesWithItsMembers()
        {
            BindingType block = NewBlock("删除" + DateTime.Now.Ticks % 100000, "600901.SH", "600902.SH");
            using (Form form = new Form())
            {
                BlockManageMain main = Manager(form);
                main.LoadBlocks("0.U");
                var texts = Dialogs.Answer(main.DeleteBlock, box => { box.Close(); return true; });
                Assert.Equal("请选择要删除的自定义板块(默认板块不能删除)。", texts.Single());

                main.LoadBlocks(block.ID);
                Assert.Equal(2, main.Elements.Rows.Count);
                texts = Dialogs.Answer(main.DeleteBlock, Ok);
                Assert.StartsWith("确认删除板块", texts.Single());
                Assert.DoesNotContain(main.Blocks, b => b.ID == block.ID);
                Assert.Equal("0.U", main.CurrentBlock.ID);
                Assert.Equal(0, service.SynGetBlockElementsByBindingType(block).Rows.Count);
            }
        }

        [Fact]
        public void NewBlockNameFollowsTheHighestNumberAndNamesStayUnique()
        {
            NewBlock("自选股7");
            BindingType other = NewBlock("重名" + DateTime.Now.Ticks % 100000);
            using (AddBlockForm add = new AddBlockForm())
            {
                Assert.Equal("自选股8", Dialogs.Field<Control>(add, "emTextEditNm").Text);
            }

            // 改成同级已有的名字：提示，对话框不关，树里不变
            using (Form form = new Form())
            {
                BlockManageMain main = Manager(form);
                main.LoadBlocks(other.ID);
                var texts = Dialogs.Answer(main.RenameBlock,
                    f => { Dialogs.Field<Control>(f, "emTextEdit").Text = "自选股7"; return Dialogs.Click(f, "btnOK"); },
                    box => { box.Close(); return true; },
                    f => Dialogs.Click(f, "btnCancel"));
                Assert.Equal("存在相同名称的板块名称，请重新命名。", texts[1]);
                Assert.Contains(service.SynLoadUserListToTreeList("t"), b => b.ID == other.ID && b.Name == other.Name);
            }
        }

        [Fact]
        public void OpenTreesShowingUserBlocksGetTheNewBlockAndMembersCanBeDropped()
        {
            using (Form treeForm = new Form())
            using (Form form = new Form())
            {
                BlockTreeList tree = new BlockTreeList { Dock = DockStyle.Fill, EmOnlyShowSysBlock = false, EmShowUserBlockRoot = true };
                treeForm.Controls.Add(tree);
                treeForm.Show();
                tree.BindSysTreeList(BlockTreeListCategory.ALL);

                BlockManageMain main = Manager(form);
                string name = "新增" + DateTime.Now.Ticks % 100000;
                Dialogs.Answer(main.AddBlock, f => { Dialogs.Field<Control>(f, "emTextEditNm").Text = name; return Dialogs.Click(f, "btnOK"); });
                Dialogs.Pump();
                DevExpress.XtraTreeList.Nodes.TreeListNode userRoot = tree.treeList.Nodes[tree.treeList.Nodes.Count - 1];
                Assert.Contains(userRoot.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>(), n => (string)n.GetValue("Name") == name);

                BindingType block = NewBlock("成分" + DateTime.Now.Ticks % 100000, "600901.SH", "600902.SH", "000901.SZ");
                main.LoadBlocks(block.ID);
                DevExpress.XtraGrid.Views.Grid.GridView view = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(main, "gvElements");
                view.FocusedRowHandle = 1;
                view.SelectRow(1);
                Dialogs.Answer(main.DeleteSelectedElements, Ok);
                Assert.Equal(new[] { "600901.SH", "000901.SZ" }, service.SynGetBlockElementsByBindingType(block).Rows.Cast<DataRow>().Select(r => (string)r[0]));
                Assert.Equal(2, main.Elements.Rows.Count);
            }
        }
    }
}
