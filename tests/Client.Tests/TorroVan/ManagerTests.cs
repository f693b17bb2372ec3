using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using CyriTo;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using global::TorroVan.Service;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>
    /// The block manager (EM://BlockManager) and its dialogs, against the data host's block service.
    /// </summary>
    [Collection("DraviNix")]
    public class ManagerTests
    {
        private readonly HostFixture host;
        private readonly BlockService service;

        public ManagerTests(HostFixture host)
        {
            this.host = host;
            service = BlockHost.Ready(host);
        }

        /// <summary>The manager as the shell opens it from its menu (modal, as the first commit shows it: a second request can't open another); body runs while it is open.</summary>
        private void WithManager(Action<BlockManageMain> body)
        {
            BlockManageMainForm form = global::Client.Tests.CyriTo.CyriToApp.WhileOpen<BlockManageMainForm>(() => host.MainForm.OpenPage("设置自选", "EM://BlockManager", true), f =>
            {
                Dialogs.Pump();
                body(f.Controls.OfType<BlockManageMain>().Single());
            });
            Assert.NotNull(form);
        }

        /// <summary>A user block of this test's own (the default block 0.U belongs to other tests).</summary>
        private BindingType NewBlock(string name)
        {
            BlockSectorEntity entity = new BlockSectorEntity { Id = Guid.NewGuid() + ".U", PublishName = name, ParentCode = BlockService.USER_ROOT_ID, CategoryCode = "1" };
            BindingType block = new BindingType(entity.Id, name, BlockService.USER_ROOT_ID, "0", entity, "1");
            Assert.True(service.AddUserBlockTreeData(block));
            return block;
        }

        [Fact]
        public void Job1_ShellMenuOpensTheManagerWithTheUserBlocks()
        {
            WithManager(main =>
            {
                Assert.Equal(new[] { BlockService.USER_ROOT_ID, "0.U" }, main.Blocks.Take(2).Select(b => b.ID));
                Assert.Equal("我的自选股", main.CurrentBlock.Name);
                Assert.Equal(service.SynGetBlockElementsByBindingType(main.CurrentBlock).Rows.Count, main.Elements.Rows.Count);
                // the bind left the tree out of update mode (it repaints)
                Assert.Equal(0, Dialogs.Field<int>(Dialogs.Field<BlockTreeList>(main, "blockTreeList").treeList, "updateCount"));
            });
        }

        [Fact]
        public void Job2_UserBlockIsCreatedRenamedAndACategoryAdded()
        {
            WithManager(main =>
            {
                string name = "测试" + DateTime.Now.Ticks % 100000;
                Func<Form, bool> typeName = f =>
                {
                    Dialogs.Field<Control>(f, "emTextEditNm").Text = name;
                    return Dialogs.Click(f, "btnOK");
                };
                Dialogs.Answer(main.AddBlock, typeName);
                Assert.Equal(name, main.CurrentBlock.Name);
                Assert.Equal(BlockService.USER_ROOT_ID, main.CurrentBlock.ParentID);
                Assert.Contains(service.SynLoadUserListToTreeList("t"), b => b.Name == name);

                // 同名：提示后对话框仍开着，取消
                var texts = Dialogs.Answer(main.AddBlock, typeName, box => { box.Close(); return true; }, f => Dialogs.Click(f, "btnCancel"));
                Assert.Equal("存在相同名称的板块名称，请重新命名。", texts[1]);
                Assert.Single(main.Blocks, b => b.Name == name);

                Dialogs.Answer(main.RenameBlock, f =>
                {
                    Dialogs.Field<Control>(f, "emTextEdit").Text = name + "乙";
                    return Dialogs.Click(f, "btnOK");
                });
                Assert.Equal(name + "乙", main.CurrentBlock.Name);
                Assert.Contains(service.SynLoadUserListToTreeList("t"), b => b.Name == name + "乙");

                // 新分类挂在"自定义板块"下
                texts = Dialogs.Answer(main.AddCategory, f =>
                {
                    // 所属板块分类 drops down with the dialog's font (a larger one leaves 选定/取消 without captions under mono)
                    Dialogs.Field<DevExpress.XtraEditors.DropDownButton>(f, "emDropDownButton").ShowDropDown();
                    Assert.Equal(f.Font, Dialogs.Field<Control>(f, "emSimpleButton1").Font);
                    // a left click on its ▼ while it is open closes it (mono's loop first tells the open drop-down of the click outside it)
                    var drop = Dialogs.Field<DevExpress.XtraEditors.DropDownButton>(f, "emDropDownButton");
                    var arrowAt = new System.Drawing.Point(drop.Width - 8, drop.Height / 2);
                    global::Client.Tests.CyriTo.CyriToApp.PressAsMono(drop.PointToScreen(arrowAt), null);
                    Dialogs.Call(drop, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, arrowAt.X, arrowAt.Y, 0));
                    Assert.False(drop.IsOpened);
                    drop.ShowDropDown();
                    BlockTreeList tree = Dialogs.Field<BlockTreeList>(f, "blockTreeList1");
                    tree.treeList.SetFocusedNode(tree.SearchSpecifyTreeListNode(BlockService.USER_ROOT_ID));
                    Dialogs.Call(f, "EmSimpleButton1Click", null, EventArgs.Empty);
                    // 选定 closes the drop-down and lets go of mono's keyboard capture (kept, the disposed drop-down ended the program at the next click)
                    Assert.Null(typeof(Application).GetProperty("KeyboardCapture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
                    Dialogs.Field<Control>(f, "emTextEdit1").Text = name + "分类";
                    return Dialogs.Click(f, "btnOK");
                });
                Assert.Equal("添加成功。", texts[1]);
                BindingType category = main.Blocks.Single(b => b.Name == name + "分类");
                Assert.Equal("1", category.Category);
                Assert.Equal(BlockService.USER_ROOT_ID, category.ParentID);

                // 对话框里不选上级：挂在管理器所选的分类(刚加的)下
                texts = Dialogs.Answer(main.AddCategory, f =>
                {
                    Dialogs.Field<Control>(f, "emTextEdit1").Text = name + "子类";
                    return Dialogs.Click(f, "btnOK");
                });
                Assert.Equal(category.ID, main.Blocks.Single(b => b.Name == name + "子类").ParentID);
            });
        }

        [Fact]
        public void Job4_CategoryWithoutAParentAsksForOne()
        {
            // 新建分类对话框未预选上级，不选所属板块分类就按确定：提示后对话框仍开着，取消，什么也没加
            using (AddBlockCategoryForm form = new AddBlockCategoryForm())
            {
                form.List = service.SynLoadUserListToTreeList("t");
                int count = form.List.Count;
                int ticks = 0;
                var texts = Dialogs.Answer(() => form.ShowDialog(), f =>
                {
                    if (ticks++ == 0)
                    {
                        Dialogs.Field<Control>(f, "emTextEdit1").Text = "无上级分类";
                        Dialogs.Click(f, "btnOK");
                    }
                    // no message on top within 2 s: the dialog is closed and the test fails below
                    return ticks > 40 && Dialogs.Click(f, "btnCancel");
                }, box => { box.Close(); return true; }, f => Dialogs.Click(f, "btnCancel"));
                Assert.Contains("请选择所属板块分类。", texts);
                Assert.Equal(count, form.List.Count);
            }
        }

        [Fact]
        public void Job6_PastedCodesAreMatchedAndAddedToTheBlock()
        {
            BindingType block = NewBlock("导入" + DateTime.Now.Ticks % 100000);
            BlockHost.ShipFrames();
            WithManager(main =>
            {
                main.LoadBlocks(block.ID);
                int step = 0;
                string shownWhileReplying = null;
                DateTime end = DateTime.Now.AddSeconds(60);
                var texts = Dialogs.Answer(main.ImportElements, f =>
                {
                    InputBlockComponentForm input = (InputBlockComponentForm)f;
                    var grid = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvSecurityInfo");
                    Func<string> shown = () => string.Join(" ", Enumerable.Range(0, grid.RowCount).Select(h => grid.GetRowCellDisplayText(h, "SECURITYCODE")));
                    if (step == 0)
                    {
                        // 粘贴的文字：空格、换行分隔；NOSUCH不是证券
                        input.ClipBoardContent = "600901.SH 600902.SH\r\nNOSUCH";
                        Dialogs.Call(input, "MatchInputStock");
                        step = 1;
                        return false;
                    }
                    // 匹配期间按钮不可用，结果显示后恢复；再按剪贴板导入(别的代码)，列表换成这次的结果
                    if (DateTime.Now > end || Dialogs.Field<Control>(f, "btnConfirm").Enabled && shown() == "600903.SH 600901.SH")
                    {
                        return Dialogs.Click(f, "btnConfirm");
                    }
                    if (step == 1 && Dialogs.Field<Control>(f, "btnConfirm").Enabled && shown() == "600901.SH 600902.SH")
                    {
                        // 应答线程处理应答时界面线程照常画列表：它显示的表只在界面线程换掉
                        input.CurrentSectorDataTable.RowDeleted += (s, e) =>
                        {
                            if (input.InvokeRequired && shownWhileReplying == null)
                            {
                                input.Invoke(() => { try { shownWhileReplying = shown(); } catch (Exception ex) { shownWhileReplying = ex.GetType().Name; } });
                            }
                        };
                        Clipboard.SetText("600903.SH\r\n600901.SH");
                        Dialogs.Click(f, "btnCopyInput");
                        step = 2;
                    }
                    return false;
                });
                Assert.StartsWith("导入板块成分 -> [导入", texts[0]);
                Assert.Null(shownWhileReplying);
                Assert.Equal(new[] { "600903.SH", "600901.SH" }, main.Elements.Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]));
                Assert.Equal(new[] { "600903.SH", "600901.SH" }, service.SynGetBlockElementsByBindingType(block).Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]));
            });
        }
    }
}
