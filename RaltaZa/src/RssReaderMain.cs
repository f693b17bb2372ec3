using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using LanraVel;

namespace RaltaZa
{
    /// <summary>
    /// RSS阅读器主界面：左侧为收藏、系统订阅、我的订阅的树，右侧为所选节点的文章列表和文章内容。
    /// 工具栏：添加订阅、新建目录、管理订阅、刷新、属性、加入收藏、删除收藏、标签、只看未读。
    /// </summary>
    public class RssReaderMain : ControlBase
    {
        private const string LOG_TITLE = "RSS阅读器";

        /// <summary>
        /// 皮肤图片(管理订阅窗口等共用)
        /// </summary>
        public ImgHelper _imgHelper;

        private ProfileManager _profileManager;

        private ToolStrip toolStrip;
        private ToolStripButton btnAddFeed;
        private ToolStripButton btnAddGroup;
        private ToolStripButton btnManage;
        private ToolStripButton btnRefresh;
        private ToolStripButton btnProperty;
        private ToolStripButton btnFavorite;
        private ToolStripButton btnUnfavorite;
        private ToolStripButton btnTag;
        private ToolStripButton btnUnread;
        private SplitContainer splitMain;
        private SplitContainer splitRight;
        private TreeView treeFeeds;
        private ListView listArticles;
        private TextBox txtDetail;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatus;

        public RssReaderMain()
        {
            InitializeComponent();
            DraviNix.ClientCallBack.GetInstance().UserDataSync.Register("RSSUserInfo", new UserDataSyncClass());
        }

        #region 界面

        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.btnAddFeed = new ToolStripButton("添加订阅");
            this.btnAddGroup = new ToolStripButton("新建目录");
            this.btnManage = new ToolStripButton("管理订阅");
            this.btnRefresh = new ToolStripButton("刷新");
            this.btnProperty = new ToolStripButton("属性");
            this.btnFavorite = new ToolStripButton("加入收藏");
            this.btnUnfavorite = new ToolStripButton("删除收藏");
            this.btnTag = new ToolStripButton("标签");
            this.btnUnread = new ToolStripButton("只看未读");
            this.splitMain = new SplitContainer();
            this.splitRight = new SplitContainer();
            this.treeFeeds = new TreeView();
            this.listArticles = new ListView();
            this.txtDetail = new TextBox();
            this.statusStrip = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            this.SuspendLayout();

            this.toolStrip.Items.AddRange(new ToolStripItem[] { btnAddFeed, btnAddGroup, btnManage, new ToolStripSeparator(), btnRefresh, btnProperty,
                new ToolStripSeparator(), btnFavorite, btnUnfavorite, btnTag, btnUnread });
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.btnUnread.CheckOnClick = true;
            this.btnAddFeed.Click += new EventHandler(btnAddFeed_Click);
            this.btnAddGroup.Click += new EventHandler(btnAddGroup_Click);
            this.btnManage.Click += new EventHandler(btnManage_Click);
            this.btnRefresh.Click += new EventHandler(btnRefresh_Click);
            this.btnProperty.Click += new EventHandler(btnProperty_Click);
            this.btnFavorite.Click += new EventHandler(btnFavorite_Click);
            this.btnUnfavorite.Click += new EventHandler(btnUnfavorite_Click);
            this.btnTag.Click += new EventHandler(btnTag_Click);
            this.btnUnread.Click += new EventHandler(btnUnread_Click);

            this.treeFeeds.Dock = DockStyle.Fill;
            this.treeFeeds.HideSelection = false;
            this.treeFeeds.AfterSelect += new TreeViewEventHandler(treeFeeds_AfterSelect);

            this.listArticles.Dock = DockStyle.Fill;
            this.listArticles.View = View.Details;
            this.listArticles.FullRowSelect = true;
            this.listArticles.HideSelection = false;
            this.listArticles.MultiSelect = false;
            this.listArticles.Columns.Add("标题", 420);
            this.listArticles.Columns.Add("时间", 130);
            this.listArticles.Columns.Add("来源", 150);
            this.listArticles.SelectedIndexChanged += new EventHandler(listArticles_SelectedIndexChanged);

            this.txtDetail.Dock = DockStyle.Fill;
            this.txtDetail.Multiline = true;
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Vertical;
            this.txtDetail.BackColor = Color.White;

            this.splitRight.Dock = DockStyle.Fill;
            this.splitRight.Orientation = Orientation.Horizontal;
            this.splitRight.Panel1.Controls.Add(this.listArticles);
            this.splitRight.Panel2.Controls.Add(this.txtDetail);
            this.splitRight.FixedPanel = FixedPanel.Panel1;

            this.splitMain.Dock = DockStyle.Fill;
            this.splitMain.Panel1.Controls.Add(this.treeFeeds);
            this.splitMain.Panel2.Controls.Add(this.splitRight);
            this.splitMain.FixedPanel = FixedPanel.Panel1;

            this.statusStrip.Items.Add(this.lblStatus);

            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "RssReaderMain";
            this.Size = new Size(1000, 640);
            this.Load += new EventHandler(RssReaderMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void RssReaderMain_Load(object sender, EventArgs e)
        {
            // 分隔条位置在控件有了大小之后再设
            this.splitMain.SplitterDistance = 230;
            this.splitRight.SplitterDistance = 260;
            try
            {
                Directory.CreateDirectory(Path.Combine(Authentication.UserInfoDir, "RSSUserInfo"));
                _imgHelper = new ImgHelper();
                _profileManager = new ProfileManager();
                _profileManager.Load();
                btnUnread.Checked = _profileManager.Root.ShowAllOrUnread == ShowAllOrUnreadCategory.ShowUnread;
                RebuildTree();
                SetStatus("共" + GetAllFeeds(_profileManager.Root).Count + "个订阅");
            }
            catch (Exception ex)
            {
                LogWriter.Write(LOG_TITLE, "加载订阅失败：" + ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                SetStatus("加载订阅失败：" + ex.Message);
            }
        }

        private void SetStatus(string text)
        {
            lblStatus.Text = text;
        }

        /// <summary>
        /// 按订阅树重建左侧的树，保持原来选中的节点
        /// </summary>
        private void RebuildTree()
        {
            NodeBase selected = SelectedNode;
            treeFeeds.BeginUpdate();
            treeFeeds.Nodes.Clear();
            foreach (NodeBase node in _profileManager.Root.ChildNodes)
                AddTreeNode(treeFeeds.Nodes, node);
            treeFeeds.EndUpdate();
            TreeNode found = FindTreeNode(treeFeeds.Nodes, selected);
            if (found != null)
                treeFeeds.SelectedNode = found;
        }

        private void AddTreeNode(TreeNodeCollection parent, NodeBase node)
        {
            TreeNode treeNode = new TreeNode(node.DisplayName);
            treeNode.Tag = node;
            parent.Add(treeNode);
            OrganizeBase organize = node as OrganizeBase;
            if (organize != null)
            {
                foreach (NodeBase child in organize.ChildNodes)
                    AddTreeNode(treeNode.Nodes, child);
                if (organize.IsExpand || organize.NodeType == NodeCategory.CustomGroup)
                    treeNode.Expand();
            }
        }

        private static TreeNode FindTreeNode(TreeNodeCollection nodes, NodeBase node)
        {
            if (node == null) return null;
            foreach (TreeNode treeNode in nodes)
            {
                if (object.ReferenceEquals(treeNode.Tag, node)) return treeNode;
                TreeNode found = FindTreeNode(treeNode.Nodes, node);
                if (found != null) return found;
            }
            return null;
        }

        private NodeBase SelectedNode
        {
            get { return treeFeeds.SelectedNode == null ? null : treeFeeds.SelectedNode.Tag as NodeBase; }
        }

        private EssayBase SelectedArticle
        {
            get { return listArticles.SelectedItems.Count == 0 ? null : listArticles.SelectedItems[0].Tag as EssayBase; }
        }

        /// <summary>
        /// 列出节点的文章(只看未读时去掉已读的)，按时间倒序；我的收藏列全部收藏(它的各标签收着同一篇文章)
        /// </summary>
        private void ShowArticles(NodeBase node)
        {
            listArticles.BeginUpdate();
            listArticles.Items.Clear();
            txtDetail.Text = "";
            if (node != null)
            {
                List<EssayBase> articles = node is FavoriteGroup ? ((FavoriteGroup)node).AllFavoriteTag.GetArticles() : node.GetArticles();
                articles.Sort(delegate(EssayBase a, EssayBase b) { return b.PubDate.CompareTo(a.PubDate); });
                foreach (EssayBase article in articles)
                {
                    if (btnUnread.Checked && article.HasRead) continue;
                    ListViewItem item = new ListViewItem(new string[] { article.Title,
                        article.PubDate == DateTime.MinValue ? "" : article.PubDate.ToString("yyyy-MM-dd HH:mm"),
                        article.FeedParent == null ? "" : article.FeedParent.DisplayName });
                    item.Tag = article;
                    if (!article.HasRead) item.Font = new Font(listArticles.Font, FontStyle.Bold);
                    listArticles.Items.Add(item);
                }
                SetStatus(node.DisplayName + "：" + listArticles.Items.Count + "篇文章");
            }
            listArticles.EndUpdate();
            listArticles_SelectedIndexChanged(listArticles, EventArgs.Empty);
        }

        #endregion

        #region 抓取

        /// <summary>
        /// 在后台抓取节点下需要更新(或全部，isForce)的订阅，完成后保存并刷新列表
        /// </summary>
        private void FetchInBackground(NodeBase node, bool isForce)
        {
            SetStatus("正在更新“" + node.DisplayName + "”……");
            Thread thread = new Thread(delegate()
            {
                List<EssayGroupBase> fetched = null;
                try
                {
                    fetched = node.FetchArticles(isForce);
                }
                catch (Exception ex)
                {
                    LogWriter.Write(LOG_TITLE, "抓取订阅失败：" + ex.Message, LogScope.Error);
                }
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(new MethodInvoker(delegate { FetchCompleted(node, fetched); }));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void FetchCompleted(NodeBase node, List<EssayGroupBase> fetched)
        {
            int failed = 0;
            if (fetched != null)
            {
                foreach (EssayGroupBase feed in fetched)
                    if (!feed.IsLoadArticles) failed++;
                _profileManager.Save(fetched);
                _profileManager.SaveTreeNodeRelation();
            }
            RebuildTree();
            if (object.ReferenceEquals(SelectedNode, node))
                ShowArticles(node);
            SetStatus(string.Format("“{0}”已更新{1}个订阅{2}", node.DisplayName, fetched == null ? 0 : fetched.Count,
                failed > 0 ? "，" + failed + "个无法读取" : ""));
        }

        #endregion

        #region 管理订阅窗口调用

        /// <summary>
        /// 我的订阅下的各目录(含“我的订阅”本身)及其直接包含的订阅
        /// </summary>
        public Dictionary<OrganizeBase, List<EssayGroupBase>> GetTheFolderBelongsFeed()
        {
            Dictionary<OrganizeBase, List<EssayGroupBase>> result = new Dictionary<OrganizeBase, List<EssayGroupBase>>();
            foreach (NodeBase node in _profileManager.Root.ChildNodes)
            {
                if (node.NodeType == NodeCategory.CustomGroup)
                    AddFolder(result, node as OrganizeBase);
            }
            return result;
        }

        private static void AddFolder(Dictionary<OrganizeBase, List<EssayGroupBase>> result, OrganizeBase folder)
        {
            List<EssayGroupBase> feeds = new List<EssayGroupBase>();
            result.Add(folder, feeds);
            foreach (NodeBase child in folder.ChildNodes)
            {
                if (child is EssayGroupBase)
                    feeds.Add(child as EssayGroupBase);
            }
            foreach (NodeBase child in folder.ChildNodes)
            {
                if (child is OrganizeBase)
                    AddFolder(result, child as OrganizeBase);
            }
        }

        private static List<EssayGroupBase> GetAllFeeds(NodeBase node)
        {
            List<EssayGroupBase> feeds = new List<EssayGroupBase>();
            if (node is EssayGroupBase)
                feeds.Add(node as EssayGroupBase);
            OrganizeBase organize = node as OrganizeBase;
            if (organize != null)
                foreach (NodeBase child in organize.ChildNodes)
                    feeds.AddRange(GetAllFeeds(child));
            return feeds;
        }

        /// <summary>
        /// 删除订阅或目录(连同其中的订阅)及其保存的文件
        /// </summary>
        public void DeleteFeeds(NodeBase node)
        {
            if (node == null || node.Parent == null)
                return;
            string userFeedPath = Path.Combine(Authentication.UserInfoDir, "RSSUserInfo");
            foreach (EssayGroupBase feed in GetAllFeeds(node))
            {
                string file = Path.Combine(userFeedPath, feed.LeafBaseKey + ".rss");
                if (File.Exists(file))
                    File.Delete(file);
            }
            node.Parent.Remove(node);
            SaveAll();
            RebuildTree();
            ShowArticles(SelectedNode);
        }

        /// <summary>
        /// 把订阅移到目录中，或把目录合并到目录中
        /// </summary>
        public void MoveNodes(NodeBase[] nodes, OrganizeBase target)
        {
            if (target == null)
                return;
            foreach (NodeBase node in nodes)
            {
                string errorText;
                if (object.ReferenceEquals(node, target))
                    continue;
                if (!node.MoveNode(target, NodeMoveCategory.EnterToChild, MoveType.MoveItem, out errorText) && !string.IsNullOrEmpty(errorText))
                    SetStatus(errorText);
            }
            SaveAll();
            RebuildTree();
        }

        public void NodeRename(NodeBase node, string title)
        {
            if (node == null || string.IsNullOrEmpty(title))
                return;
            node.DisplayName = title;
            SaveAll();
            RebuildTree();
        }

        private void SaveAll()
        {
            _profileManager.Save(_profileManager.Root);
            _profileManager.SaveTreeNodeRelation();
        }

        #endregion

        #region 事件

        private void treeFeeds_AfterSelect(object sender, TreeViewEventArgs e)
        {
            NodeBase node = SelectedNode;
            // 列文章时才下载的订阅(未加载过文章的)，下载后保存
            List<EssayGroupBase> notLoaded = node == null ? new List<EssayGroupBase>() : GetAllFeeds(node).FindAll(delegate(EssayGroupBase f) { return !f.IsLoadArticles; });
            ShowArticles(node);
            List<EssayGroupBase> loaded = notLoaded.FindAll(delegate(EssayGroupBase f) { return f.IsLoadArticles; });
            if (loaded.Count > 0)
            {
                _profileManager.Save(loaded);
                _profileManager.SaveTreeNodeRelation();
            }
            if (node != null && node.NodeType != NodeCategory.FavoriteGroup && node.NodeType != NodeCategory.CustomTag
                && GetAllFeeds(node).Exists(delegate(EssayGroupBase f) { return f.ShouldFetchArtilces(); }))
                FetchInBackground(node, false);
        }

        private void listArticles_SelectedIndexChanged(object sender, EventArgs e)
        {
            EssayBase article = SelectedArticle;
            // 加入收藏/删除收藏 按所选文章是否已收藏，只开其一
            btnFavorite.Enabled = article == null || !article.IsFavoritedArticle;
            btnUnfavorite.Enabled = article == null || article.IsFavoritedArticle;
            if (article == null)
                return;
            string description = Regex.Replace(article.Description ?? "", "<[^>]*>", "");
            description = System.Net.WebUtility.HtmlDecode(description);
            txtDetail.Text = article.Title + Environment.NewLine
                + (article.PubDate == DateTime.MinValue ? "" : article.PubDate.ToString("yyyy-MM-dd HH:mm") + Environment.NewLine)
                + article.Link + Environment.NewLine
                + "标签：" + article.GetRelateTagText() + Environment.NewLine + Environment.NewLine
                + description;
            if (!article.HasRead)
            {
                article.HasRead = true;
                listArticles.SelectedItems[0].Font = listArticles.Font;
                if (article.FeedParent != null)
                    _profileManager.Save(article.FeedParent);
            }
        }

        private List<OrganizeBase> GetMyGroups()
        {
            return new List<OrganizeBase>(GetTheFolderBelongsFeed().Keys);
        }

        private void btnAddFeed_Click(object sender, EventArgs e)
        {
            List<OrganizeBase> groups = GetMyGroups();
            NodeBase selected = SelectedNode;
            string selectedName = selected is OrganizeBase ? selected.DisplayName : (selected != null && selected.Parent != null ? selected.Parent.DisplayName : "");
            using (NewNodeForm form = new NewNodeForm("添加订阅", NewNodeCategory.FeedNode, groups, selectedName))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                string url = form.textEditNewRss.Text.Trim();
                int index = form.comboBoxGroupList.SelectedIndex;
                OrganizeBase target = index >= 0 && index < groups.Count ? groups[index] : groups[0];
                EssayGroupBase feed = Factory.CreateNode(url, false);
                if (feed == null)
                {
                    SetStatus("此RSS源不可读取：" + url);
                    return;
                }
                feed.Url = url;
                if (string.IsNullOrEmpty(feed.DisplayName))
                    feed.DisplayName = string.IsNullOrEmpty(feed.FeedTitle) ? url : feed.FeedTitle;
                string errorText;
                feed.MoveNode(target, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                _profileManager.Save(feed);
                _profileManager.SaveTreeNodeRelation();
                RebuildTree();
                TreeNode treeNode = FindTreeNode(treeFeeds.Nodes, feed);
                if (treeNode != null)
                    treeFeeds.SelectedNode = treeNode;
                SetStatus("已添加订阅“" + feed.DisplayName + "”到“" + target.DisplayName + "”");
            }
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            List<OrganizeBase> groups = GetMyGroups();
            using (NewNodeForm form = new NewNodeForm("新建目录", NewNodeCategory.Group, groups, ""))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                string name = form.textEditNewGroup.Text.Trim();
                Organize group = Factory.CreateNode(NodeCategory.Group, name, false) as Organize;
                string errorText;
                group.MoveNode(groups[0], NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                _profileManager.SaveTreeNodeRelation();
                RebuildTree();
                SetStatus("已新建目录“" + name + "”");
            }
        }

        private void btnManage_Click(object sender, EventArgs e)
        {
            using (MangeBookingFeedForm form = new MangeBookingFeedForm(this))
            {
                form.ShowInTaskbar = false;
                form.ShowDialog();
            }
            RebuildTree();
            ShowArticles(SelectedNode);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            NodeBase node = SelectedNode;
            if (node != null)
                FetchInBackground(node, true);
        }

        private void btnProperty_Click(object sender, EventArgs e)
        {
            EssayGroupBase feed = SelectedNode as EssayGroupBase;
            if (feed == null)
            {
                SetStatus("请先选择一个订阅");
                return;
            }
            using (FeedProperty form = new FeedProperty(feed))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _profileManager.Save(feed);
                    _profileManager.SaveTreeNodeRelation();
                    RebuildTree();
                }
            }
        }

        private void btnFavorite_Click(object sender, EventArgs e)
        {
            EssayBase article = SelectedArticle;
            if (article == null)
            {
                SetStatus("请先选择一篇文章");
                return;
            }
            _profileManager.Root.FavoriteTag.FavoriteArticle(article);
            if (article.FeedParent != null)
                _profileManager.Save(article.FeedParent);
            listArticles_SelectedIndexChanged(listArticles, EventArgs.Empty);
            SetStatus("已收藏“" + article.Title + "”");
        }

        private void btnUnfavorite_Click(object sender, EventArgs e)
        {
            EssayBase article = SelectedArticle;
            if (article == null)
            {
                SetStatus("请先选择一篇文章");
                return;
            }
            article.RemoveAllRelateTag();
            _profileManager.Root.FavoriteTag.ClearTag();
            if (article.FeedParent != null)
                _profileManager.Save(article.FeedParent);
            _profileManager.SaveTreeNodeRelation();
            RebuildTree();
            ShowArticles(SelectedNode);
            SetStatus("已删除收藏“" + article.Title + "”");
        }

        private void btnTag_Click(object sender, EventArgs e)
        {
            EssayBase article = SelectedArticle;
            if (article == null)
            {
                SetStatus("请先选择一篇文章");
                return;
            }
            FavoriteGroup favorite = _profileManager.Root.FavoriteTag;
            List<NodeBase> tags = new List<NodeBase>();
            foreach (NodeBase node in favorite.ChildNodes)
                if (node.NodeType == NodeCategory.CustomTag && !node.IsSystem)
                    tags.Add(node);
            using (CustomTagManager form = new CustomTagManager(tags, article.GetRelateTagText(), _imgHelper))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                favorite.FavoriteArticle(article);
                foreach (CustomTag tag in article.GetRelateCustomTag())
                    if (!tag.IsSystem && !form.articlesOfTag.Contains(tag.DisplayName))
                        tag.RemoveRelateArticle(article);
                foreach (string name in form.articlesOfTag)
                {
                    CustomTag tag = null;
                    foreach (NodeBase node in tags)
                        if (node.DisplayName == name) tag = node as CustomTag;
                    if (tag == null)
                    {
                        string errorText;
                        tag = Factory.CreateNode(NodeCategory.CustomTag, name, false) as CustomTag;
                        tag.MoveNode(favorite, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                    }
                    tag.AddArticle(article);
                }
                if (form.articlesOfTag.Count > 0)
                    favorite.NoTag.RemoveRelateArticle(article);
                favorite.ClearTag();
                if (article.FeedParent != null)
                    _profileManager.Save(article.FeedParent);
                _profileManager.SaveTreeNodeRelation();
                RebuildTree();
                listArticles_SelectedIndexChanged(listArticles, EventArgs.Empty);
            }
        }

        private void btnUnread_Click(object sender, EventArgs e)
        {
            _profileManager.Root.ShowAllOrUnread = btnUnread.Checked ? ShowAllOrUnreadCategory.ShowUnread : ShowAllOrUnreadCategory.ShowAll;
            _profileManager.SaveTreeNodeRelation();
            ShowArticles(SelectedNode);
        }

        #endregion
    }
}
