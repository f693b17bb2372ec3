using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using RaltaZa;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.RaltaZa
{
    /// <summary>
    /// The RSS reader as the shell opens it (EM://RssReader), its system feeds pointing at a loopback server over the
    /// stand-in feeds (stubdata/rss).
    /// </summary>
    [Collection("WinForms")]
    public class ReaderTests
    {
        static ControlBaseForm Start(UpdateServer.Server feeds, out RssReaderMain reader)
        {
            string root;
            ControlBaseForm shell = Client.Tests.LorreLio.LorreLioApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules><Module key=\"RssReader\" type=\"RaltaZa.RssReaderMain, RaltaZa\" /></Modules>");
            string config = Path.Combine(root, "data", "mdata", "RSS", "RSSSystemConfig.rss");
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8766/", feeds.Url));
            shell.OpenPage("RSS阅读器", "EM://RssReader", true);
            App.Pump(10);
            reader = (RssReaderMain)shell.SelectedModule;
            return shell;
        }

        static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text) return node;
                TreeNode found = Find(node.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
                App.Pump(1);
            Assert.True(done());
        }

        [Fact]
        public void Selecting_a_system_feed_fetches_and_lists_its_articles()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    TreeView tree = App.Field<TreeView>(reader, "treeFeeds");
                    ListView list = App.Field<ListView>(reader, "listArticles");
                    Assert.NotNull(Find(tree.Nodes, "系统订阅"));
                    Assert.NotNull(Find(tree.Nodes, "我的订阅"));

                    tree.SelectedNode = Find(tree.Nodes, "示例财经快讯");
                    WaitFor(() => list.Items.Count == 4);

                    Assert.Equal(4, list.Items.Count);
                    Assert.Equal("央行公开市场开展逆回购操作", list.Items[0].Text);   // newest first
                    list.Items[1].Selected = true;
                    Assert.Contains("营业收入同比增长5.2%。", App.Field<TextBox>(reader, "txtDetail").Text);
                    // the fetched articles are kept in the feed's file under the user's folder
                    EssayGroupBase feed = (EssayGroupBase)Find(tree.Nodes, "示例财经快讯").Tag;
                    Assert.Contains("央行公开市场", File.ReadAllText(Path.Combine(Authentication.UserInfoDir, "RSSUserInfo", feed.LeafBaseKey + ".rss")));
                    // 加入收藏: 我的收藏 lists the article once (全部收藏 and 无标签 both hold it)
                    App.Field<ToolStripButton>(reader, "btnFavorite").PerformClick();
                    tree.SelectedNode = Find(tree.Nodes, "我的收藏");
                    Assert.Single(list.Items);
                }
            }
        }

        [Fact]
        public void A_favourite_is_removed_with_删除收藏_and_stays_removed_at_the_next_start()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    TreeView tree = App.Field<TreeView>(reader, "treeFeeds");
                    ListView list = App.Field<ListView>(reader, "listArticles");
                    tree.SelectedNode = Find(tree.Nodes, "示例财经快讯");
                    WaitFor(() => list.Items.Count == 4);
                    list.Items[0].Selected = true;
                    // only the button that applies to the selected article is enabled
                    ToolStripButton favorite = App.Field<ToolStripButton>(reader, "btnFavorite");
                    ToolStripButton unfavorite = App.Field<ToolStripButton>(reader, "btnUnfavorite");
                    Assert.Equal(new[] { true, false }, new[] { favorite.Enabled, unfavorite.Enabled });
                    favorite.PerformClick();
                    Assert.Equal(new[] { false, true }, new[] { favorite.Enabled, unfavorite.Enabled });
                    tree.SelectedNode = Find(tree.Nodes, "全部收藏");
                    list.Items[0].Selected = true;
                    App.Field<ToolStripButton>(reader, "btnUnfavorite").PerformClick();
                    Assert.Empty(list.Items);
                    ProfileManager saved = new ProfileManager();
                    saved.Load();
                    Assert.Empty(saved.Root.FavoriteTag.AllFavoriteTag.GetArticles());
                }
            }
        }

        [Fact]
        public void Only_an_rss_document_is_accepted_as_a_new_feed()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    Assert.True(Factory.CheckRSS(feeds.Url + "market.xml"));
                    Assert.False(Factory.CheckRSS(feeds.Url + "notrss.html"));
                    Assert.False(Factory.CheckRSS(feeds.Url + "missing.xml"));
                    Assert.True(Factory.CheckRSS(feeds.Url + "notice.xml"));
                    EssayGroupBase feed = Factory.CreateNode(feeds.Url + "notice.xml", false);
                    Assert.Equal("示例公告速递", feed.FeedTitle);
                    Assert.Equal(2, feed.Essay.Count);
                    // the type comes from the shared file as it is now (here an Atom document, as another copy of the
                    // reader leaves it), not from the feed read before
                    File.WriteAllText(Path.Combine(Authentication.UserInfoDir, "RSSUserInfo", "unknown.rss"),
                        "<feed xmlns=\"http://www.w3.org/2005/Atom\"><title>示例</title></feed>");
                    Assert.Null(Factory.CreateNode(feeds.Url + "notice.xml", false));
                }
            }
        }

        [Fact]
        public void A_tree_that_cannot_be_saved_is_not_taken_as_saved()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    // 只看未读 saves the tree; with its folder gone the write error reaches the caller
                    Directory.Delete(Path.Combine(Authentication.UserInfoDir, "RSSUserInfo"), true);
                    Assert.ThrowsAny<IOException>(() => App.Field<ToolStripButton>(reader, "btnUnread").PerformClick());
                }
            }
        }

        [Fact]
        public void Managing_subscriptions_moves_renames_and_deletes_and_is_kept_for_the_next_start()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    TreeView tree = App.Field<TreeView>(reader, "treeFeeds");
                    OrganizeBase mine = (OrganizeBase)Find(tree.Nodes, "我的订阅").Tag;
                    Organize folder = (Organize)Factory.CreateNode(NodeCategory.Group, "自选资讯", false);
                    string error;
                    folder.MoveNode(mine, NodeMoveCategory.EnterToChild, MoveType.AddItem, out error);
                    Assert.True(Factory.CheckRSS(feeds.Url + "market.xml"));
                    EssayGroupBase market = Factory.CreateNode(feeds.Url + "market.xml", false);
                    market.Url = feeds.Url + "market.xml";
                    market.DisplayName = "市场";
                    market.MoveNode(mine, NodeMoveCategory.EnterToChild, MoveType.AddItem, out error);

                    reader.MoveNodes(new NodeBase[] { market }, folder);
                    reader.NodeRename(market, "市场观察");
                    Dictionary<OrganizeBase, List<EssayGroupBase>> folders = reader.GetTheFolderBelongsFeed();
                    Assert.Equal(new[] { "我的订阅", "自选资讯" }, folders.Keys.Select(f => f.DisplayName));
                    Assert.Equal("市场观察", folders[folder].Single().DisplayName);

                    // the manage window lists the header, both folders and the feed
                    using (MangeBookingFeedForm manage = new MangeBookingFeedForm(reader))
                    {
                        ManageBookingSubForm rows = App.Field<ManageBookingSubForm>(manage, "manageBookingSubForm");
                        Assert.Equal(4, rows.allObjects.Count);
                        // 重命名 a folder, then 删除目录 it: the 移动到 menu (built when the window opens) follows both
                        manage.Show();
                        App.Pump(5);
                        ManageBookingNodeBase row = rows.allObjects.Single(o => o.NodeTag == folder);
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (s, e) =>
                        {
                            RenameForm rename = Application.OpenForms.OfType<RenameForm>().FirstOrDefault(f => f.Visible);
                            if (rename == null) return;
                            timer.Stop();
                            rename.newFeedName.Text = "自选要闻";
                            rename.DialogResult = DialogResult.OK;
                        };
                        timer.Start();
                        row.DoRename();
                        timer.Dispose();
                        ToolStripDropDown menu = App.Field<ToolStripDropDown>(manage, "menuDropDownStrip");
                        App.Call(manage, "item_mergeFeedDelegate", rows.allObjects[0]);
                        Assert.Equal(new[] { "我的订阅", "自选要闻" }, menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text));
                        row.DoDelete();
                        App.Call(manage, "item_mergeFeedDelegate", rows.allObjects[0]);
                        Assert.Equal(new[] { "我的订阅" }, menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text));
                        menu.Hide();
                    }
                    Assert.Null(Find(tree.Nodes, "自选要闻"));

                    // the saved tree, read again as at the next start: the deleted folder and its feed are gone
                    ProfileManager saved = new ProfileManager();
                    saved.Load();
                    OrganizeBase savedMine = (OrganizeBase)saved.Root.ChildNodes.Single(n => n.NodeType == NodeCategory.CustomGroup);
                    Assert.Empty(savedMine.ChildNodes);
                    Assert.Contains(saved.Root.ChildNodes, n => n.NodeType == NodeCategory.SystemGroup);
                }
            }
        }
    
        [Fact]
        public void User_data_sync_packs_the_feed_files_and_the_hosts_reply_writes_them_back_inside_the_folder_only()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    TreeView tree = App.Field<TreeView>(reader, "treeFeeds");
                    tree.SelectedNode = Find(tree.Nodes, "示例公告速递");
                    WaitFor(() => App.Field<ListView>(reader, "listArticles").Items.Count == 2);
                    string dir = Path.Combine(Authentication.UserInfoDir, "RSSUserInfo");
                    string feedFile = Path.Combine(dir, ((EssayGroupBase)tree.SelectedNode.Tag).LeafBaseKey + ".rss");
                    UserDataSyncClass sync = new UserDataSyncClass();

                    string packed = sync.GetCommand();
                    File.Delete(feedFile);
                    // the host's download reply for the reader's registered type is written back by it
                    string completed = null;
                    global::DraviNix.ClientUserDataSync.UserDataSyncCompletedHandler done = r => completed = r;
                    global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += done;
                    global::DraviNix.ClientCallBack.GetInstance().Receive(new global::DraviNix.ProcessMessage { RequestType = "USERDATAOPTIONS", RequestString = "RSSUserInfo\r\n2\r\n" + packed });
                    WaitFor(() => completed != null);
                    global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= done;
                    Assert.Equal("RSSUserInfo", completed);

                    Assert.Contains("演示航空", File.ReadAllText(feedFile));
                    Assert.True(File.Exists(Path.Combine(dir, "RSSTreeNodeRelation.rss")));
                    Assert.True(sync.SetCommand("../outside!0-8@#<a>b</a>"));
                    Assert.False(File.Exists(Path.Combine(Authentication.UserInfoDir, "outside.rss")));
                }
            }
        }

        [Fact]
        public void A_sync_reply_that_cannot_be_read_leaves_the_saved_feeds_in_place()
        {
            using (var feeds = new UpdateServer.Server(TestFiles.BinPath("stubdata/rss")))
            {
                RssReaderMain reader;
                using (ControlBaseForm shell = Start(feeds, out reader))
                {
                    string saved = Path.Combine(Authentication.UserInfoDir, "RSSUserInfo", "12.rss");
                    File.WriteAllText(saved, "<rss version=\"2.0\"><channel /></rss>");

                    Assert.False(new UserDataSyncClass().SetCommand("RSSTreeNodeRelation!0-9"));
                    Assert.True(File.Exists(saved));
                }
            }
        }
    }
}
