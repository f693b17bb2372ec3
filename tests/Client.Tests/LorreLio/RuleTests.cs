using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using LanraVel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using LorreLio;
using LorreLio.BLL;
using LorreLio.Models;
using LorreLio.PopWindows;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests.LorreLio
{
    /// <summary>Rules of the search panel, saved searches, favourites, password file and downloads, and their refusals.</summary>
    [Collection("WinForms")]
    public class RuleTests
    {
        private static string[] Titles(InfoSearchPage page)
        {
            return LorreLioApp.Field<DataGridView>(page, "gridResult").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["title"].Value).ToArray();
        }

        [Fact]
        public void PickedConditionsNarrowTheSearchAndATypeCoversItsSubTypes()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("研报搜索", "EM://InfoSearch?type=researchReport", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                string conditions = null;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    KDrawingBoard board = LorreLioApp.Field<KDrawingBoard>(panel, "kDrawingBoard");
                    // 机构页：点一家机构两次只选一次；已选的"×"去掉它，再选另一家
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "示例证券"));
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "示例证券"));
                    Assert.Equal(new[] { "80000901" }, panel.SelectedOrgID.Keys);
                    KSelectedButton chip = board.KOrganizationForm.GetObjectsNeedToBeDraw().OfType<KDiv>().SelectMany(d => d.GetObjectsNeedToBeDraw()).OfType<KSelectedButton>().Single();
                    LorreLioApp.Click(board, new System.Drawing.Point(chip.Rectangle.Right - 5, chip.Rectangle.Y + 10));
                    Assert.Empty(panel.SelectedOrgID);
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "样本证券"));
                    // 评级页：勾"增持"
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "评级"));
                    LorreLioApp.Click(board, LorreLioApp.Find(board.ObjectsNeedToBeDraw, "增持"));
                    Assert.Equal("增持,", LorreLioApp.Field<List<KTabPage>>(panel, "tabpage").Single(t => t.Text == "评级").SubText);
                    LorreLioApp.Field<DateEdit>(panel, "dateEdit1").DateTime = new DateTime(2024, 3, 1);
                    LorreLioApp.Field<DateEdit>(panel, "dateEdit2").DateTime = new DateTime(2024, 3, 31);
                    conditions = panel.GetData();
                }, "searchButton_Click");

                JObject query = JObject.Parse(conditions);
                Assert.Equal(new[] { "80000902" }, query["orgs"].Select(t => (string)t));
                Assert.Equal(new[] { "R2" }, query["ratings"].Select(t => (string)t));
                Assert.Equal("2024-03-01T00:00:00Z TO 2024-03-31T23:59:59Z", (string)query["date"]);
                Assert.Equal(new[] { "样本钢铁：需求回暖带动盈利修复" }, Titles(page));

                // 新闻栏目"宏观"包括其下的国内、国际宏观
                main.OpenPage("新闻搜索", "EM://InfoSearch?type=news", false);
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    ToolDropDownTree types = LorreLioApp.Field<ToolDropDownTree>(panel, "ToolDropDownTree1");
                    TreeListNode macro = types.TreeView.Nodes[0];
                    LorreLioApp.Call(panel, "TreeView_BeforeCheckNode", types.TreeView, new DevExpress.XtraTreeList.CheckNodeEventArgs(macro, CheckState.Unchecked, CheckState.Checked));
                    Assert.Equal(new[] { "01" }, panel.SelectedTypeDic.Keys);
                }, "searchButton_Click");
                Assert.Equal(new[] { "央行开展逆回购操作维护流动性", "海外市场综述：主要股指小幅上涨" }, Titles(page));
            }
        }

        [Fact]
        public void AStartDateAfterTheEndDateIsRefusedAndThePanelStaysOpen()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("法律法规", "EM://InfoSearch?type=laws", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                List<string> alerts = new List<string>();
                LorreLioApp.Answering(dialog =>
                {
                    if (dialog is AlertForm)
                    {
                        alerts.Add(((AlertForm)dialog).AlertMessage);
                        dialog.DialogResult = DialogResult.OK;
                        return true;
                    }
                    AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().Single();
                    if (!LorreLioApp.Field<KButton>(panel, "searchButton").Enable)
                        return false;
                    LorreLioApp.Field<DateEdit>(panel, "dateEdit1").DateTime = new DateTime(2025, 1, 1);
                    LorreLioApp.Field<DateEdit>(panel, "dateEdit2").DateTime = new DateTime(2024, 12, 31);
                    panel.BeginInvoke((Action)(() =>
                    {
                        LorreLioApp.Call(panel, "searchButton_Click", null, null);
                        Assert.True(dialog.Visible);
                        LorreLioApp.Field<DateEdit>(panel, "dateEdit1").DateTime = new DateTime(2024, 4, 1);
                        LorreLioApp.Call(panel, "searchButton_Click", null, null);
                    }));
                    return true;
                }, () => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "您设置的起始日期大于截止日期，请修改" }, alerts);
                Assert.Equal(new[] { "关于促进资本市场健康发展的若干意见" }, Titles(page));
            }
        }

        [Fact]
        public void AStartDateWithNoEndDateSearchesAndSubscribesWithNoUpperBound()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("法律法规", "EM://InfoSearch?type=laws", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                List<string> alerts = new List<string>();
                foreach (string press in new[] { "searchButton_Click", "orderAddButton_Click" })
                {
                    LorreLioApp.Answering(dialog =>
                    {
                        if (dialog is AlertForm)
                        {
                            alerts.Add(((AlertForm)dialog).AlertMessage);
                            dialog.DialogResult = DialogResult.OK;
                            return true;
                        }
                        AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().Single();
                        if (!LorreLioApp.Field<KButton>(panel, "resetButton").Enable)
                            return false;
                        LorreLioApp.Field<DateEdit>(panel, "dateEdit1").DateTime = new DateTime(2024, 2, 1);
                        panel.BeginInvoke((Action)(() => LorreLioApp.Call(panel, press, null, null)));
                        return true;
                    }, () => LorreLioApp.Call(page, press == "searchButton_Click" ? "AdvancedSearch_Click" : "AddSubscription_Click", null, EventArgs.Empty));
                }

                Assert.Empty(alerts);
                Assert.Equal(new[] { "关于促进资本市场健康发展的若干意见", "关于进一步规范上市公司信息披露的通知" }, Titles(page));
                string list = main.DataQuery.QueryIndex("{\"request\":\"getQueryList\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"H4\",\"limit\":\"\"}").ToString();
                Assert.Single(JObject.Parse(list)["records"]);
            }
        }

        [Fact]
        public void ALawsSubscriptionReopensInTheTitleModeItWasSavedIn()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("法律法规", "EM://InfoSearch?type=laws", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AddSubscription_Click", null, EventArgs.Empty), panel =>
                {
                    Assert.Equal("标题检索", LorreLioApp.Field<KComboxBox>(panel, "kComboxBox").Text);
                    LorreLioApp.Keyword(panel, "银行");
                }, "orderAddButton_Click");

                string mode = null, keyword = null;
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
                    mode = LorreLioApp.Field<KComboxBox>(panel, "kComboxBox").Text;
                    keyword = LorreLioApp.Field<TextEdit>(panel, "textEdit1").Text;
                    dialog.Close();
                    return true;
                }, () => LorreLioApp.Call(page, "EditSubscription_Click", null, EventArgs.Empty));

                Assert.Equal("银行", keyword);
                Assert.Equal("标题检索", mode);
            }
        }

        [Fact]
        public void ATypeWhoseOnlySubTypeIsPartlyCheckedIsNotTakenWhole()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                string types = Path.Combine(main.SdataDir, "AdvancedSearch");
                Directory.CreateDirectory(types);
                File.WriteAllText(Path.Combine(types, "NewsTypeData.txt"), "{\"records\":[{\"id\":\"01\",\"name\":\"宏观\",\"nodeList\":[{\"id\":\"0101\",\"name\":\"国内宏观\",\"nodeList\":[{\"id\":\"010101\",\"name\":\"货币政策\"},{\"id\":\"010102\",\"name\":\"财政政策\"}]}]}]}");
                main.OpenPage("新闻搜索", "EM://InfoSearch?type=news", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    ToolDropDownTree tree = LorreLioApp.Field<ToolDropDownTree>(panel, "ToolDropDownTree1");
                    TreeListNode money = tree.TreeView.Nodes[0].Nodes[0].Nodes[0];
                    LorreLioApp.Call(panel, "TreeView_BeforeCheckNode", tree.TreeView, new DevExpress.XtraTreeList.CheckNodeEventArgs(money, CheckState.Unchecked, CheckState.Checked));
                    Assert.Equal(CheckState.Indeterminate, tree.TreeView.Nodes[0].CheckState);
                    Assert.Equal(new[] { "010101" }, panel.SelectedTypeDic.Keys);
                }, "searchButton_Click");
            }
        }

        [Fact]
        public void MovingASubscriptionUpBeforeTheListHasLoadedChangesNothing()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                ConfigMySubscriptionsParameterClass parameters = new ConfigMySubscriptionsParameterClass { infoType = "news", callBackFunName = string.Empty };
                using (FavoritManagment manage = new FavoritManagment(string.Empty, parameters))
                {
                    LorreLioApp.Call(manage, "simpleButton1_Click", null, EventArgs.Empty);
                    Assert.False(LorreLioApp.Field<bool>(manage, "isOrder"));
                }
            }
        }

        [Fact]
        public void AnOrganisationBoxPlacedDirectlyOnAFormOpensItsListOverThatForm()
        {
            using (Form form = new Form { Width = 300, Height = 400 })
            {
                FilterTextBox box = new FilterTextBox { Location = new System.Drawing.Point(20, 300), Width = 200 };
                form.Controls.Add(box);
                box.DefaultNullText = "请输入机构名称";
                box.SetTreeListBindData(new List<TreeListBindData> { new TreeListBindData { Id = "80000901,示例证券", Name = "示例证券", Key = "SLZQ" } });
                form.Show();
                box.Focus();
                Client.Tests.CyriTo.CyriToApp.Pump();
                box.Text = "SL";
                Client.Tests.CyriTo.CyriToApp.Pump();

                Assert.True(box.TreeFilterForm.Visible);
                Assert.Same(form, box.TreeFilterForm.Owner);
                box.TreeFilterForm.Close();
            }
        }

        [Fact]
        public void ASubscriptionNeedsANameAndReplacesOneOfTheSameNameOnlyWhenConfirmed()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("公告搜索", "EM://InfoSearch?type=announcement", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AddSubscription_Click", null, EventArgs.Empty),
                    panel => LorreLioApp.Keyword(panel, "年度报告"), "orderAddButton_Click");

                List<string> alerts = new List<string>();
                bool confirm = false;
                LorreLioApp.Answering(dialog =>
                {
                    if (dialog is AlertForm)
                    {
                        alerts.Add(((AlertForm)dialog).AlertMessage);
                        dialog.DialogResult = confirm ? DialogResult.OK : DialogResult.Cancel;
                        return true;
                    }
                    AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().Single();
                    if (!LorreLioApp.Field<KButton>(panel, "orderAddButton").Enable)
                        return false;
                    Assert.Equal("我的公告1", panel.textEditOrderName.Text);
                    panel.BeginInvoke((Action)(() =>
                    {
                        panel.textEditOrderName.Text = " ";
                        LorreLioApp.Call(panel, "orderAddButton_Click", null, null);
                        Assert.True(LorreLioApp.Field<KLabel>(panel, "alarmLab").Visible);
                        panel.textEditOrderName.Text = "我的公告0";
                        LorreLioApp.Keyword(panel, "合同");
                        LorreLioApp.Call(panel, "orderAddButton_Click", null, null);
                        Assert.True(dialog.Visible);
                        confirm = true;
                        LorreLioApp.Call(panel, "orderAddButton_Click", null, null);
                    }));
                    return true;
                }, () => LorreLioApp.Call(page, "AddSubscription_Click", null, EventArgs.Empty));

                Assert.Equal(new[] { "已存在同名订阅，是否覆盖？", "已存在同名订阅，是否覆盖？" }, alerts);
                string list = main.DataQuery.QueryIndex("{\"request\":\"getQueryList\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"H2\",\"limit\":\"\"}").ToString();
                JToken saved = JObject.Parse(list)["records"].Single();
                Assert.Equal("我的公告0", (string)saved["name"]);
                string query = main.DataQuery.QueryIndex("{\"request\":\"getQuery\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"H2\",\"id\":\"" + (string)saved["id"] + "\"}").ToString();
                Assert.Contains("'Title':'合同'", query);
            }
        }

        [Fact]
        public void TheLastSearchBecomesALinkAndThePanelReopensAsItWasClosed()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.StartShell(out root))
            {
                main.OpenPage("网页资讯", "EM://InfoSearch?type=web", false);
                InfoSearchPage page = (InfoSearchPage)main.SelectedModule;
                LorreLioApp.Answering(dialog =>
                {
                    AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().Single();
                    if (!LorreLioApp.Field<KButton>(panel, "searchButton").Enable)
                        return false;
                    Assert.Equal(System.Drawing.Color.Gray, LastSearchLink(panel).ForeColor);
                    dialog.Close();
                    return true;
                }, () => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty));
                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty),
                    panel => LorreLioApp.Keyword(panel, "芯片"), "searchButton_Click");

                LorreLioApp.WithPanel(() => LorreLioApp.Call(page, "AdvancedSearch_Click", null, EventArgs.Empty), panel =>
                {
                    TextEdit keyword = LorreLioApp.Field<TextEdit>(panel, "textEdit1");
                    Assert.Equal("芯片", keyword.Text);
                    KLinkButton last = LastSearchLink(panel);
                    Assert.Contains("'Title':'芯片'", (string)last.Tag);
                    LorreLioApp.Call(panel, "resetButton_Click", null, null);
                    Assert.Equal("请输入关键字", keyword.Text);
                    LorreLioApp.Call(panel, "kLastSearch_MouseUp", last, new ObjectMouseEventArgs(last, null));
                    Assert.Equal("芯片", keyword.Text);
                }, "searchButton_Click");
                Assert.Equal(new[] { "芯片行业投资者交流纪要" }, Titles(page));
            }
        }

        private static KLinkButton LastSearchLink(AdvancedSearchForm panel)
        {
            return LorreLioApp.Field<KDrawingBoard>(panel, "kDrawingBoard").ObjectsNeedToBeDraw.OfType<KLinkButton>().Single(l => l.Text == "上次搜索条件");
        }

        [Fact]
        public void ARememberedPasswordIsRewrittenEncryptedAndAnUnrememberedOneIsLeft()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                string file = Path.Combine(Authentication.UserInfoDir, Authentication.UserID + ".dat");
                WebViewExternalObject external = new WebViewExternalObject();
                external.SetPassword("secret1");
                Assert.False(File.Exists(file));

                global::GalraNix.Entity.UserInfoModel user = new global::GalraNix.Entity.UserInfoModel { UserName = "demo", PassWord = "old", RememberPassword = true, LastLoginTime = new DateTime(2024, 3, 1) };
                File.WriteAllText(file, JSONHelper.SerializeObject(user));
                external.SetPassword("secret1");
                global::GalraNix.Entity.UserInfoModel saved = JSONHelper.DeserializeObject<global::GalraNix.Entity.UserInfoModel>(File.ReadAllText(file));
                Assert.NotEqual("secret1", saved.PassWord);
                Assert.Equal("secret1", global::GalraNix.Helper.AESHelper.Decrypt(saved.PassWord));
                Assert.Equal("demo", saved.UserName);
                Assert.Equal(new DateTime(2024, 3, 1), saved.LastLoginTime);

                user.RememberPassword = false;
                string kept = JSONHelper.SerializeObject(user);
                File.WriteAllText(file, kept);
                external.SetPassword("secret2");
                Assert.Equal(kept, File.ReadAllText(file));
            }
        }

        [Fact]
        public void AMissingFileOrPageIsReportedInItsWindow()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                string url = LorreLioApp.Serve(new Dictionary<string, string>(), 3);
                EMBaseForm window = ClientCallBack.GetInstance().UIService.OpenWebWindow(new System.Drawing.Point(0, 0), new System.Drawing.Size(500, 300), false, false, false, false, "资讯", url + "gone.html", false);
                TextBox page = LorreLioApp.All(window).OfType<TextBox>().Single();
                Assert.True(LorreLioApp.PumpUntil(() => page.Text.Contains("无法打开此页面")));
                window.Close();

                EMDownLoader downloader = new EMDownLoader { Url = url + "gone.pdf", FileName = "gone.pdf", SavePath = "gone.pdf" };
                downloader.Show();
                LorreLioApp.Field<SimpleButton>(downloader, "btnOpen").PerformClick();
                Label message = LorreLioApp.Field<Label>(downloader, "lblMsg");
                Assert.True(LorreLioApp.PumpUntil(() => message.Visible));
                Assert.Equal("下载文件发生错误", message.Text);
                Assert.False(File.Exists(Path.Combine(root, "temp", "gone.pdf")) && new FileInfo(Path.Combine(root, "temp", "gone.pdf")).Length > 0);
                downloader.Close();
            }
        }

        [Fact]
        public void AFolderNeedsANewNonEmptyName()
        {
            string root;
            using (ControlBaseForm main = LorreLioApp.Start(out root))
            {
                Commons.DicMenuList.Clear();
                FavMenu menu;
                Assert.True(FavCMD.TryAddMenu("银行研究", out menu));
                List<string> messages = CyriToApp_Dialogs(() =>
                {
                    using (AddMenuForm form = new AddMenuForm())
                    {
                        form.Show();
                        LorreLioApp.Call(form, "btnOK_Click", null, EventArgs.Empty);
                        LorreLioApp.Field<TextBox>(form, "txtName").Text = " 银行研究 ";
                        LorreLioApp.Call(form, "btnOK_Click", null, EventArgs.Empty);
                        Assert.Equal(DialogResult.None, form.DialogResult);
                    }
                    // 本地目录缓存不知道的同名目录由服务端拒绝
                    Commons.DicMenuList.Clear();
                    Assert.False(FavCMD.TryAddMenu("银行研究", out menu));
                });
                Assert.Equal(new[] { "请输入文件夹名称", "已存在同名文件夹，请重新输入", "已存在同名文件夹: 银行研究" }, messages);
            }
        }

        private static List<string> CyriToApp_Dialogs(Action action)
        {
            return Client.Tests.CyriTo.CyriToApp.WithDialogs(action);
        }
    }
}
