using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using DraviNix;
using LanraVel;
using LorreLio;
using LorreLio.BLL;
using LorreLio.Models;
using LorreLio.PopWindows;
using Xunit;
using Client.Tests.CyriTo;

namespace Client.Tests.LorreLio
{
    /// <summary>One test per job of 004, each through the window the program opens for it.</summary>
    [Collection("WinForms")]
    public class JobTests
    {
        [Fact]
        public void WebWindowShowsThePageAtTheAddress()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                string url = LorreLioApp.Serve(new Dictionary<string, string>
                {
                    { "/news.html", "<html><head><title>市场快讯</title></head><body><h1>示例银行发布年报</h1><p>净利润增长&amp;分红提升</p></body></html>" }
                }, 1) + "news.html";

                EMBaseForm window = ClientCallBack.GetInstance().UIService.OpenWebWindow(new Point(0, 0), new Size(600, 400), false, false, false, false, "资讯", url, false);
                TextBox page = LorreLioApp.All(window).OfType<TextBox>().Single();
                Assert.True(LorreLioApp.PumpUntil(() => page.Text.Contains("分红")));

                Assert.IsType<EMWebView>(window.Controls[0]);
                Assert.Equal("资讯", window.Text);
                Assert.Equal(new[] { url, "市场快讯", "示例银行发布年报", "净利润增长&分红提升" }, page.Lines.Where(l => l.Length > 0));
                window.Close();
            }
        }

        [Fact]
        public void AdvancedSearchOfEachKindListsTheMatchingInformation()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                var cases = new[]
                {
                    new { Type = "researchReport", Word = "示例银行", Titles = new[] { "示例银行：息差企稳，资产质量改善" } },
                    new { Type = "news", Word = "银行", Titles = new[] { "示例银行发布年度业绩" } },
                    new { Type = "laws", Word = "银行", Titles = new[] { "商业银行资本管理办法" } },
                    new { Type = "announcement", Word = "年度报告", Titles = new[] { "范例电子：2023年年度报告", "示例银行：2023年年度报告", "样本钢铁：2023年半年度报告" } },
                    new { Type = "web", Word = "芯片", Titles = new[] { "芯片行业投资者交流纪要" } },
                };
                foreach (var c in cases)
                {
                    main.OpenPage("资讯搜索", "EM://InfoSearch?type=" + c.Type, false);
                    InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                    LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty),
                        panel => LorreLioApp.Keyword(panel, c.Word), "searchButton_Click");

                    DataGridView grid = LorreLioApp.Field<DataGridView>(page, "gridResult");
                    Assert.Equal(c.Titles, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["title"].Value));
                }
                Assert.Single(main.ModuleTabs.TabPages);
            }
        }

        [Fact]
        public void SavedSearchesAreStoredRenamedAndReordered()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("资讯搜索", "EM://InfoSearch?type=news", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                foreach (string word in new[] { "银行", "航空" })
                {
                    LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AddSubscription_Click", null, EventArgs.Empty),
                        panel => LorreLioApp.Keyword(panel, word), "orderAddButton_Click");
                }
                Assert.Equal(new[] { "我的新闻0", "我的新闻1" }, SavedSearches(main).Select(q => q[1]));

                // 编辑第一个：从全部订阅中选它，改名保存
                LorreLioApp.Answering(dialog =>
                {
                    MoreFavorit more = dialog as MoreFavorit;
                    if (more != null)
                    {
                        if (LorreLioApp.Field<ListBox>(more, "listFavorit").Items.Count == 0)
                            return false;
                        LorreLioApp.Field<ListBox>(more, "listFavorit").SelectedIndex = 0;
                        LorreLioApp.Call(more, "btnOK_Click", null, EventArgs.Empty);
                        return true;
                    }
                    AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().FirstOrDefault();
                    if (panel == null || !LorreLioApp.Field<KButton>(panel, "orderSaveButton").Enable)
                        return false;
                    Assert.Equal("银行", LorreLioApp.Field<TextEdit>(panel, "textEdit1").Text);
                    Assert.Equal("我的新闻0", panel.textEditOrderName.Text);
                    panel.textEditOrderName.Text = "银行要闻";
                    LorreLioApp.Call(panel, "orderSaveButton_Click", null, null);
                    return true;
                }, () => LorreLioApp.Call(page, "EditSubscription_Click", null, EventArgs.Empty));

                // 订阅管理：第一个下移，并且不在常用条件里显示
                LorreLioApp.Answering(dialog =>
                {
                    FavoritManagment manage = dialog as FavoritManagment;
                    DevExpress.XtraGrid.Views.Grid.GridView view = LorreLioApp.Field<DevExpress.XtraGrid.Views.Grid.GridView>(manage, "gridView1");
                    if (view.RowCount < 2)
                        return false;
                    view.FocusedRowHandle = 0;
                    LorreLioApp.Call(manage, "simpleButton2_Click", null, EventArgs.Empty);
                    LorreLioApp.Call(manage, "gridView1_RowCellClick", view, new DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs(
                        new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), 1, view.Columns[0], null));
                    LorreLioApp.Call(manage, "simpleButton4_Click", null, EventArgs.Empty);
                    return true;
                }, () => LorreLioApp.Call(page, "ManageSubscription_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "我的新闻1|true", "银行要闻|false" }, SavedSearches(main).Select(q => q[1] + "|" + q[2]));
            }
        }

        /// <summary>The news searches the data stand-in keeps for the user: id, name, display.</summary>
        private static string[][] SavedSearches(ControlBaseForm main)
        {
            string reply = main.DataQuery.QueryIndex("{\"request\":\"getQueryList\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"H1\",\"limit\":\"\"}").ToString();
            return Newtonsoft.Json.Linq.JObject.Parse(reply)["records"].Select(r => new[] { (string)r["id"], (string)r["name"], ((string)r["display"]).ToLowerInvariant() }).ToArray();
        }

        [Fact]
        public void DownloadSavesTheFileWhereTheUserChose()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                string url = LorreLioApp.Serve(new Dictionary<string, string> { { "/files/report.txt", "研报正文 report body" } }, 2) + "files/report.txt";
                string target = Path.Combine(root, "temp", "saved.txt");

                new WebViewExternalObject().DownLoad(url, "report.txt");
                EMDownLoader downloader = null;
                Assert.True(LorreLioApp.PumpUntil(() => (downloader = Application.OpenForms.OfType<EMDownLoader>().FirstOrDefault()) != null));
                LorreLioApp.Answering(dialog =>
                {
                    ComboBox name = LorreLioApp.All(dialog).OfType<ComboBox>().First(c => c.Text == "report.txt");
                    name.Text = target;
                    LorreLioApp.All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    return true;
                }, () => LorreLioApp.Field<SimpleButton>(downloader, "btnSave").PerformClick());

                Assert.True(LorreLioApp.PumpUntil(() => downloader.IsDisposed));
                Assert.Equal("研报正文 report body", File.ReadAllText(target));
            }
        }

        [Fact]
        public void FavouritesFoldersAreManagedAndAReportIsCollectedAndMoved()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                Commons.DicMenuList.Clear();
                // 收藏夹管理：新建两个文件夹，改名一个，删除另一个
                Assert.NotNull(Client.Tests.CyriTo.CyriToApp.WhileOpen<FavMenuManageForm>(() => main.OpenPage("收藏夹管理", "EM://FavMenuManage", false), manage =>
                {
                    MenuTreeList tree = LorreLioApp.Field<MenuTreeList>(manage, "tree");
                    Assert.True(LorreLioApp.PumpUntil(() => Names(tree).Length == 2));
                    foreach (string name in new[] { "银行研究", "临时" })
                    {
                        LorreLioApp.Answering(f =>
                        {
                            LorreLioApp.Field<TextBox>(f, "txtName").Text = name;
                            LorreLioApp.Field<Button>(f, "btnOK").PerformClick();
                            return true;
                        }, () => LorreLioApp.Call(manage, "btnAdd_Click", null, EventArgs.Empty));
                    }
                    Assert.Equal(new[] { "资讯收藏夹", "我的资讯收藏", "银行研究", "临时" }, Names(tree));
                    tree.treeList.FocusedNode = tree.treeList.Nodes[0].Nodes[1];
                    LorreLioApp.Call(manage, "btnRename_Click", null, EventArgs.Empty);
                    LorreLioApp.All(tree.treeList).OfType<TextBox>().Single().Text = "银行业研究";
                    tree.treeList.CloseEditor();
                    tree.treeList.FocusedNode = tree.treeList.Nodes[0].Nodes[2];
                    string question = null;
                    LorreLioApp.Answering(box => (question = LorreLioApp.Confirm(box)) != null, () => LorreLioApp.Call(manage, "btnDel_Click", null, EventArgs.Empty));
                    Assert.Equal("确定要删除该目录吗？", question);
                    Assert.Equal(new[] { "资讯收藏夹", "我的资讯收藏", "银行业研究" }, Names(tree));
                }));

                // 搜索结果中的一条收藏到默认文件夹
                main.OpenPage("研报搜索", "EM://InfoSearch?type=researchReport", false);
                InfoSearchPage search = (InfoSearchPage)main.SelectedModule;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(search, "AdvancedSearch_Click", null, EventArgs.Empty),
                    panel => LorreLioApp.Keyword(panel, "示例银行"), "searchButton_Click");
                LorreLioApp.Answering(f =>
                {
                    CollectReportForm collect = f as CollectReportForm;
                    if (collect == null)
                        return f is JumpForm;
                    ComboBoxEdit folders = LorreLioApp.Field<ComboBoxEdit>(collect, "ddlMenu");
                    if (folders.Properties.Items.Count < 2)
                        return false;
                    Assert.Equal("示例银行：息差企稳，资产质量改善", LorreLioApp.Field<TextEdit>(collect, "txtPRTName").Text);
                    folders.SelectedIndex = 0;
                    collect.BeginInvoke((Action)(() => LorreLioApp.Call(collect, "btnAddContents_Click", null, EventArgs.Empty)));
                    return true;
                }, () => LorreLioApp.Call(search, "Collect_Click", null, EventArgs.Empty));

                // 我的收藏：把它移到另一个文件夹
                main.OpenPage("我的收藏", "EM://InfoFavorite", false);
                InfoFavoritePage favorites = (InfoFavoritePage)main.SelectedModule;
                ListBox menus = LorreLioApp.Field<ListBox>(favorites, "listMenus");
                DataGridView items = LorreLioApp.Field<DataGridView>(favorites, "gridItems");
                Assert.Equal(new[] { "我的资讯收藏", "银行业研究" }, menus.Items.Cast<string>());
                Assert.Equal(new[] { "示例银行：息差企稳，资产质量改善" }, items.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["title"].Value));
                items.Rows[0].Selected = true;
                List<string> messages = new List<string>();
                LorreLioApp.Answering(f =>
                {
                    CollectReportForm move = f as CollectReportForm;
                    if (move == null)
                    {
                        messages.Add(LorreLioApp.Confirm(f));
                        return true;
                    }
                    ComboBoxEdit folders = LorreLioApp.Field<ComboBoxEdit>(move, "ddlMenu");
                    if (folders.Properties.Items.Count < 2)
                        return false;
                    folders.SelectedIndex = 1;
                    move.BeginInvoke((Action)(() => LorreLioApp.Call(move, "btnAddContents_Click", null, EventArgs.Empty)));
                    return true;
                }, () => LorreLioApp.Call(favorites, "ChangeMenu_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "变更目录成功!" }, messages);
                Assert.Equal(0, items.Rows.Count);
                menus.SelectedIndex = 1;
                Assert.Equal(new[] { "RR0001" }, items.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["id"].Value));
            }
        }

        [Fact]
        public void IndicatorAndNewsSecuritiesPickersReturnTheChoice()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                IndicatorSettingForm setting = Client.Tests.CyriTo.CyriToApp.WhileOpen<IndicatorSettingForm>(() => main.OpenPage("指标设置", "EM://FundIndicator", false), shown =>
                {
                    IndicatorTree tree = LorreLioApp.Field<IndicatorTree>(shown, "tree");
                    Assert.True(LorreLioApp.PumpUntil(() => tree.treeList.Nodes.Count == 2));
                    tree.treeList.Nodes[0].Nodes[2].Checked = true;
                    tree.treeList.Nodes[1].Nodes[0].Checked = false;
                    LorreLioApp.Call(shown, "btnOK_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, shown.DialogResult);
                    Assert.Equal(new[] { "100", "101" }, shown.SelectedIndicators);
                    Assert.Equal(new[] { "102" }, shown.SelectedCharts);
                });
                Assert.True(setting.IsDisposed);

                Assert.NotNull(Client.Tests.CyriTo.CyriToApp.WhileOpen<IndicatorSettingForm>(() => main.OpenPage("指标设置", "EM://FundIndicator", false), shown =>
                {
                    IndicatorTree tree = LorreLioApp.Field<IndicatorTree>(shown, "tree");
                    Assert.True(LorreLioApp.PumpUntil(() => tree.treeList.Nodes.Count == 2));
                    Assert.True(tree.treeList.Nodes[0].Nodes[2].Checked);
                    Assert.False(tree.treeList.Nodes[1].Nodes[0].Checked);
                }));

                main.OpenPage("新闻搜索", "EM://InfoSearch?type=news", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                string stockTab = null;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    ImportByManualControlNews picker = LorreLioApp.Field<ImportByManualControlNews>(panel, "importByManualControl1");
                    picker.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行", UserDefine = "600901", StrTypeCode = "1" });
                    stockTab = LorreLioApp.Field<List<KTabPage>>(panel, "tabpage").Single(t => t.Text == "股票").SubText;
                }, "searchButton_Click");

                Assert.Equal("示例银行", stockTab);
                DataGridView grid = LorreLioApp.Field<DataGridView>(page, "gridResult");
                Assert.Equal(new[] { "示例银行发布年度业绩" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["title"].Value));
            }
        }

        [Fact]
        public void TheStockTabListsTheChosenStocksUnderTheTableCaptions()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("研报搜索", "EM://InfoSearch?type=researchReport", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                string[] headers = null;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    KDrawingBoard board = LorreLioApp.Field<KDrawingBoard>(panel, "kDrawingBoard");
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "股票"));
                    ImportByManualControlNews picker = LorreLioApp.Field<ImportByManualControlNews>(panel, "importByManualControl1");
                    picker.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行", UserDefine = "600901", StrTypeCode = "1" });
                    headers = LorreLioApp.Field<DevExpress.XtraGrid.Views.Grid.GridView>(picker, "gridViewResult").VisibleColumns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Caption).ToArray();
                }, "searchButton_Click");

                Assert.Equal(new[] { "证券代码", "证券简称" }, headers);
            }
        }

        /// <summary>The folder names the favourites tree shows, root first.</summary>
        private static string[] Names(MenuTreeList tree)
        {
            List<string> names = new List<string>();
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tree.treeList.Nodes)
            {
                names.Add(node.GetDisplayText("Name"));
                names.AddRange(node.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetDisplayText("Name")));
            }
            return names.ToArray();
        }

        /// <summary>The items the data stand-in holds in a folder.</summary>
        internal static string[] FolderItems(ControlBaseForm main, string menuId)
        {
            string reply = main.DataQuery.QueryIndex("{\"request\":\"getFavRpt\",\"cid\":\"" + Authentication.UserID + "\",\"menuId\":\"" + menuId + "\"}").ToString();
            return Newtonsoft.Json.Linq.JObject.Parse(reply)["records"].Select(r => (string)r["id"]).ToArray();
        }
    }
}
