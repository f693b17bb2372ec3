/*
 * Models one node of a tree of feed containers and feed leaves, and holds its display name, system
 * flag, category, parent container and focus flag. Subclasses supply the feed list through
 * GetFetchFeedExceptChild, and the FetchArticles overloads fetch those feeds, keeping the feeds
 * under a given child apart from the rest. MoveNode moves this node by editing the ChildNodes
 * lists of OrganizeBase containers and resetting the private _parent link, which nothing else in
 * this class assigns. The two CreateArticleListWebFile overloads write an HTML article page: a
 * header file, per-article markup, then a footer file, all into one fixed file under app.MdataDir.
 * Each call overwrites that file, so a caller must use the returned path before the next call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using LanraVel;
using CyriTo;

namespace RaltaZa
{
    /// <summary>
    /// 节点结构的基础信息
    /// </summary>
    [Serializable]
    public abstract class NodeBase:IEquatable<NodeBase>
    {
        #region 字段集合
        /// <summary>
        /// 文章列表中，不显示详细
        /// </summary>
        private const string HidenDisplay = "; display:none";
        /// <summary>
        /// 文章列表 显示详细
        /// </summary>
        private const string ShowDisplay = "";
        /// <summary>
        /// 显示的标题
        /// </summary>
        private string _displayName;
        /// <summary>
        /// 是否为系统级的建立节点时提供
        /// </summary>
        private bool _isSystem;
        /// <summary>
        /// 节点的类型
        /// </summary>
        private NodeCategory _nodeType;
        /// <summary>
        /// 当前节点的父节点
        /// </summary>
        private OrganizeBase _parent;
        /// <summary>
        /// Backing field for Focuse, which TagBase.TransferObjectToXml writes out as the Focuse
        /// element.
        /// </summary>
        private bool focuse;
        #endregion
        /// <summary>
        /// Resolved from the service locator when each instance is built, since field initializers
        /// run before the constructor body. Its MdataDir is the root for the header, footer and
        /// output page paths.
        /// </summary>
        CyriTo.IApp app = ServiceHelper.GetService<CyriTo.IApp>();

        /// <summary>
        /// Returns the feeds under this node that are not under childNode, and hands the excluded
        /// ones back through childFeeds. FetchArticles enumerates childFeeds without a null check,
        /// so implementations must set it to a list, even an empty one, including when childNode is
        /// null.
        /// </summary>
        public abstract List<EssayGroupBase> GetFetchFeedExceptChild(NodeBase childNode, out List<EssayGroupBase> childFeeds);
        public abstract void ClearArticles();
        public abstract List<EssayBase> GetArticles();
        public abstract List<EssayBase> GetArticles(string[] keywords);

        /// <summary>
        /// A node built without a category is a Group.
        /// </summary>
        public NodeBase() : this(NodeCategory.Group) { }
        /// <summary>
        /// The parent starts as null, so a new node is detached until MoveNode puts it into a
        /// container.
        /// </summary>
        public NodeBase(NodeCategory nodeType)
        {
            _nodeType = nodeType;
            _displayName = string.Empty;
            _parent = null;
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem = value; }
        }
        public NodeCategory NodeType
        {
            get { return _nodeType; }
        }
        /// <summary>
        /// Read-only from outside; only MoveNode changes the underlying field.
        /// </summary>
        public OrganizeBase Parent
        {
            get { return _parent; }
        }
        public bool Focuse
        {
            get { return focuse; }
            set { focuse = value; }
        }
        private static string EncodeLink(string link)
        {
            Uri uri;
            if (Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return WebUtility.HtmlEncode(link);
            }
            return "#";
        }
        /// <summary>
        /// Equality is identity. A null argument or a different category returns false at once;
        /// otherwise the result is a reference comparison, so two distinct nodes with the same name
        /// and category are never equal.
        /// </summary>
        public bool Equals(NodeBase other)
        {
            bool result = false;
            if (other == null) { return false; }
            if (NodeType == other.NodeType)
            {
                result = object.ReferenceEquals(this, other);
                return result;
            }
            return false;
        }
        /// <summary>
        /// Collects every feed under this node; because no child is excluded, the excluded list is
        /// discarded.
        /// </summary>
        public List<EssayGroupBase> GetFetchFeed()
        {
            List<EssayGroupBase> childFeeds;
            return GetFetchFeedExceptChild(null, out childFeeds);
        }
        /// <summary>
        /// Fetches each feed when isForce is set or when the feed's own ShouldFetchArtilces says
        /// so. It returns only the feeds it fetched, in input order, and an empty input gives an
        /// empty list. An exception from RealFetchArticles propagates and leaves the remaining
        /// feeds unfetched.
        /// </summary>
        private List<EssayGroupBase> FetchFeedArticles(bool isForce,List<EssayGroupBase> feeds)
        {
            List<EssayGroupBase> result = new List<EssayGroupBase>();
            bool shouldFetch = false;
            foreach (EssayGroupBase feed in feeds)
            {
                shouldFetch = false;
                if (isForce)
                {
                    shouldFetch = true;
                }
                else
                {
                    shouldFetch = feed.ShouldFetchArtilces();
                }
                if(shouldFetch)
                {
                    feed.RealFetchArticles();
                    result.Add(feed);
                }
            }
            return result;
        }
        /// <summary>
        /// 抓取该节点下所有的RSS源
        /// </summary>
        /// <param name="isForce">是否强制刷新，不考虑刷新标志位</param>
        /// <returns>实际抓取了文章的RSS源列表</returns>
        public List<EssayGroupBase> FetchArticles(bool isForce)
        {
            List<EssayGroupBase> childFetchResult;
            return FetchArticles(isForce, null, out childFetchResult);
        }
        /// <summary>
        /// Splits the feeds with GetFetchFeedExceptChild, fetches the child's feeds first and
        /// returns those through childFetchResult. The return value holds only the other feeds that
        /// were fetched.
        /// </summary>
        public List<EssayGroupBase> FetchArticles(bool isForce, NodeBase childNode, out List<EssayGroupBase> childFetchResult)
        {
            List<EssayGroupBase> childFeeds = null;
            List<EssayGroupBase> feeds = GetFetchFeedExceptChild(childNode, out childFeeds);

            childFetchResult = FetchFeedArticles(isForce,childFeeds);
            List<EssayGroupBase> normalFetchResult = FetchFeedArticles(isForce, feeds);

            return normalFetchResult;
        }
        
        /// <summary>
        /// 移动节点
        /// </summary>
        /// <param name="targetNode">目标节点</param>
        /// <param name="moveNode">移动的方式</param>
        /// <returns>操作的结果</returns>
        public virtual bool MoveNode(NodeBase targetNode, NodeMoveCategory moveNode, MoveType moveType,
            out string errorText)
        {
            if (targetNode == null)
            {
                errorText = "移动到的项目未指定";
                return false;
            }
            if (object.ReferenceEquals(this, targetNode))
            {
                errorText = "被移动项目和目的项目相同，不能移动";
                return false;
            }
                 
            // The favorite group must stay ahead of every sibling, so inserting anything before it
            // is refused.
            if (targetNode.NodeType == NodeCategory.FavoriteGroup
                && moveNode == NodeMoveCategory.InsertPrior)
            {
                errorText = "任何条目都不能放到‘加入收藏’之前";
                return false;
            }
            // 当前节点原来所在的容器
            OrganizeBase thisParent = this._parent;
            try
            {
                switch (moveNode)
                {
                    // This case only acts when the target is a container. For any other target
                    // nothing moves, yet the method still returns true.
                    case NodeMoveCategory.EnterToChild:
                        if (targetNode is OrganizeBase)
                        {
                            OrganizeBase parent = targetNode as OrganizeBase;
                            if (this is OrganizeBase)
                            {
                                OrganizeBase organize = this as OrganizeBase;
                                switch (moveType)
                                {
                                    // MoveItem appends each child of this container to the target
                                    // and points the child's parent at the target. This container
                                    // itself is then removed from its old parent further down.
                                    case MoveType.MoveItem:
                                        foreach (NodeBase item in organize.ChildNodes)
                                        {
                                            parent.ChildNodes.Add(item);
                                            item._parent = parent;
                                        }
                                        break;
                                    // AddItem appends the whole container as the target's last
                                    // child.
                                    case MoveType.AddItem:
                                        parent.ChildNodes.Add(this);
                                        this._parent = parent;
                                        break;
                                }
                            }
                            else if (this is TagBase)
                            {
                                TagBase feed = this as TagBase;
                                parent.ChildNodes.Add(feed);
                                feed._parent = parent;
                            }
                            // A detached node has no old container, so the removal is skipped.
                            if (thisParent != null) { thisParent.ChildNodes.Remove(this); }
                        }
                        break;
                    // Places this node immediately before targetNode inside targetNode's
                    // container.
                    case NodeMoveCategory.InsertPrior:
                        OrganizeBase organizeBase = targetNode._parent;
                        int index = organizeBase.ChildNodes.IndexOf(targetNode);
                        // Within the same container, the index is read again after removal because
                        // removal shifts positions. For example, with [A, this, B, T], T is at 3;
                        // after removal the list is [A, B, T] and T is at 2, so inserting at 2
                        // gives [A, B, this, T]. Reusing 3 would put this after T.
                        if (object.ReferenceEquals(organizeBase, thisParent))
                        {
                            organizeBase.ChildNodes.Remove(this);
                            index = organizeBase.ChildNodes.IndexOf(targetNode);
                            organizeBase.ChildNodes.Insert(index, this);
                        }
                        else
                        {
                            // Across containers, the earlier index still holds because removal
                            // only touched the other list.
                            thisParent.ChildNodes.Remove(this);
                            this._parent = organizeBase;
                            organizeBase.ChildNodes.Insert(index, this);
                        }
                        break;
                    // Moves this node to position 0 of the target, which is cast to CustomGroup.
                    // When the current parent is already a custom group, the node is removed from
                    // and reinserted into the target's own list, so that case expects the target
                    // to be the current parent.
                    case NodeMoveCategory.InsertToFirstCustom:
                        CustomGroup custom = targetNode as CustomGroup;
                        if (thisParent.NodeType == NodeCategory.CustomGroup)
                        {
                            custom.ChildNodes.Remove(this);
                            custom.ChildNodes.Insert(0, this);
                        }
                        else
                        {
                            thisParent.ChildNodes.Remove(this);
                            this._parent = custom;
                            custom.ChildNodes.Insert(0, this);
                        }
                        break;
                    // Same as the custom case but for a SystemGroup target: the node goes to
                    // position 0, and the same-container shortcut applies when the current parent
                    // is a system group.
                    case NodeMoveCategory.InsertToFirstSystem:
                        SystemGroup system = targetNode as SystemGroup;
                        if (thisParent.NodeType == NodeCategory.SystemGroup)
                        {
                            system.ChildNodes.Remove(this);
                            system.ChildNodes.Insert(0, this);
                        }
                        else
                        {
                            thisParent.ChildNodes.Remove(this);
                            this._parent = system;
                            system.ChildNodes.Insert(0, this);
                        }
                        break;
                }
            }
            catch
            {
                errorText = "操作节点失败";
                return false;
            }
            errorText = null;
            return true;
        }

        /// <summary>
        /// 根据文章列表创建文章列表对应的网页文件
        /// </summary>
        /// <param name="articles">文章数组</param>
        /// <param name="type">显示类型 Detail表示显示详细，List表示只显示列表，不显示详细</param>
        /// <returns>对应html网页的文件绝对路径</returns>
        public string CreateArticleListWebFile(List<EssayBase> articles, DetailShowCategory type)
        {
            // All three paths are fixed under the Rss folder of MdataDir, and the output path is
            // the same on every call.
            string headerstr = Path.Combine(app.MdataDir, "Rss\\Articleheader.rss");
            string footerstr = Path.Combine(app.MdataDir, "Rss\\Articlefooter.rss");
            string allhtml = Path.Combine(app.MdataDir, "Rss\\Articlehtml.rss");

            string tagName = null;
            string detailTagName = null;

            // Detail hides the list rows and shows the detail blocks; List does the reverse.
            if (type == DetailShowCategory.Detail)
            {
                tagName = HidenDisplay;
                detailTagName = ShowDisplay;
            }
            else if (type == DetailShowCategory.List)
            {
                tagName = ShowDisplay;
                detailTagName = HidenDisplay;
            }
            //收藏行
            string favoritedHidden = "";
            string unfavoritedHidden = "";
            //已读行
            string hasreadHidden = "";
            string unreadHidden = "";
            // With append set to false, an existing page is truncated. The file is written as
            // UTF-8.
            using (StreamWriter sw = new StreamWriter(allhtml, false, Encoding.UTF8))
            {
                using (StreamReader header = new StreamReader(headerstr))
                {
                    string headerLine;
                    while ((headerLine = header.ReadLine()) != null)
                    {
                        sw.WriteLine(headerLine);
                    }
                }
                sw.WriteLine("<div id=\"divAllArticles\" class=\"maxdiv\">");
                // The loop index i appears in every element id and handler argument, for example
                // divArticle0 and ExchangeFavorite('sel', '0'). This ties an article's elements to
                // its position in articles.
                for (int i = 0; i < articles.Count; i++)
                {
                    EssayBase art = articles[i];

                    // For a favorited article the "add" star and text are hidden and the "remove"
                    // ones shown; otherwise the reverse.
                    if (art.IsFavoritedArticle)
                    {
                        unfavoritedHidden = HidenDisplay;
                        favoritedHidden = ShowDisplay;
                    }
                    else
                    {
                        unfavoritedHidden = ShowDisplay;
                        favoritedHidden = HidenDisplay;
                    }

                    if (art.HasRead)
                    {
                        hasreadHidden = ShowDisplay;
                        unreadHidden = HidenDisplay;
                    }
                    else
                    {
                        hasreadHidden = HidenDisplay;
                        unreadHidden = ShowDisplay;
                    }

                    // The title's CSS class reflects read state.
                    string literatureType = art.HasRead ? "readListTile" : "unReadListTile";

                    sw.WriteLine("<div id=\"divArticle{0}\" class=\"divArticleStyle\">", i);
                    sw.WriteLine("<div style =\"{0}\" class=\"{1}\">", tagName, "listAllStyle");
                    sw.WriteLine("<div style=\"width:100%;\">");
                    sw.WriteLine("<div style=\"float:left; height:28px; padding-top:25%;\">");
                    //加入收藏夹的图标
                    sw.WriteLine("<img id=\"imgNotFav{0}\" src=\"StarNoSel.png\"", i);
                    sw.WriteLine("style =\"line-height: 28px;cursor:pointer{0}\"", unfavoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('nosel', '{0}');\"  alt=\"TitleNoFavorite\" />", i);
                    //取消加入收藏夹的图标
                    sw.WriteLine("<img  id=\"imgFav{0}\" src=\"StarSel.png\"", i);
                    sw.WriteLine("style =\"line-height: 28px;cursor:pointer{0}\"", favoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('sel', '{0}');\"  alt=\"TitleFavorite\" />", i);
                    sw.WriteLine("</div>");
                    sw.WriteLine("<div style=\"cursor:pointer; float:left\" onclick=\"ShowDetail('{0}')\">", i);

                    // The list title has its HTML tags removed by the helper and is written
                    // without HTML-encoding.
                    string title = StringOperatorHelper.RemoveHTMLElement(art.Title);
                    sw.WriteLine("<h2  id=\"ListTitle{0}\" class=\"{1} {2} {3}\">{4}</h2>",
                        i, "listLiterart", literatureType, "listTitle",title );

                    string describe = art.Description;
                    describe = StringOperatorHelper.RemoveHTMLElement(describe);
                    // The description has its tags removed and is then cut to a 40 limit by
                    // getStr, with "..." as the suffix.
                    string limitLenthDescribe = StringOperatorHelper.getStr(describe, 40, "...");
                    sw.WriteLine("<span style=\"cursor:pointer\" class=\"{0} {1}\">{2}</span>",
                        "listLiterart", "listDesc", limitLenthDescribe);

                    string time = art.PubDate.ToString();
                    // A PubDate equal to DateTime.MinValue's date shows as "--" in both the list
                    // row and the detail block, since both use time.
                    if (art.PubDate == DateTime.Parse("0001-01-01"))
                    {
                        time = "--";
                    }
                    sw.WriteLine("<span style=\"cursor:pointer\" class=\"time\">{0}</span>", time);   
                    sw.WriteLine("</div>");
                    sw.WriteLine("</div>");
                    sw.WriteLine("</div>");
                    // The detail block's click passes the display type name and the index to
                    // ChangeDetailBorder.
                    sw.WriteLine(
                        "<div id=\"DetailArticle{0}\" style =\"{1}\" class=\"{2}\" onclick=\"ChangeDetailBorder('{3}','{4}')\">",
                        i, detailTagName, "detailContent", type.ToString(), i);
                    sw.WriteLine("<table style=\"width:100%\">");
                    sw.WriteLine("<tr class=\"title\">");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    sw.WriteLine("<td>");
                    // The href is the EncodeLink result, so only http or https links are live. The
                    // link text is the HTML-encoded title, not the stripped one.
                    sw.WriteLine(
                        "<a href=\"{1}\" style=\"font-size: medium; font-weight: bold\">{2}</a>",
                        art.Link, EncodeLink(art.Link), WebUtility.HtmlEncode(art.Title));
                    sw.WriteLine("</td>");
                    sw.WriteLine("</tr>");
                    sw.WriteLine("<tr>");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    // The feed name is HTML-encoded before insertion.
                    sw.WriteLine(
                        "<td><span class=\"attachedcontent\">RSS源：{0}</span><span class=\"attachedcontent\">&nbsp;&nbsp;&nbsp;发布时间: {1}</span></td>",
                        WebUtility.HtmlEncode(art.FullName), time);
                    sw.WriteLine("</tr><tr\">");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    // The full description is HTML-encoded here, so markup in feed text shows as
                    // literal text in the detail pane, whereas the list row strips tags.
                    sw
                        .WriteLine(
                        "<td style=\"font-size:16px;font-family: 宋体;\">&nbsp;&nbsp;&nbsp;{0}</td>", WebUtility.HtmlEncode(art.Description));
                    sw.WriteLine(
                        "</tr></table><table style=\"width:100%; color:#000080\"><tr><td style=\"width:20px\"></td>");
                    #region
                    //1、首先是收藏图标和 删除收藏标签
                    sw.WriteLine("<td class=\"styleColomn1\">");
                    //新增收藏图标
                    sw.WriteLine("<img  id=\"imgFavoriteNoSel{0}\" src=\"StarNoSel.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", unfavoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('nosel', '{0}');\"  alt=\"NoFavorite\" />", i);
                    //取消收藏图标
                    sw.WriteLine("<img  id=\"imgFavoriteSel{0}\" src=\"StarSel.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", favoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('sel', '{0}');\"  alt=\"Favorite\" />", i);
                    sw.WriteLine("</td>");

                    //新增收藏文字
                    sw.WriteLine("<td class=\"styleColomn2\">");
                    sw.WriteLine(
                        "<span id=\"spanFavoriteNoSel{0}\"  style =\"cursor:pointer{1}\"", i,
                        unfavoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('nosel', '{0}');\">加入收藏</span>", i);
                    //取消收藏文字
                    sw.WriteLine("<span id=\"spanFavoriteSel{0}\"  style =\"cursor:pointer{1}\"", i,
                        favoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('sel', '{0}');\">删除收藏</span>", i);
                    sw.WriteLine("</td>");

                    //2、已读和未读的状态
                    sw.WriteLine("<td class=\"styleColomn1\">");
                    //未读图标
                    sw.WriteLine("<img  id=\"imgFavoriteNoRead{0}\" src=\"Unread.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", unreadHidden);
                    sw.WriteLine("onclick=\"ExchangeRead('nosel', '{0}');\"  alt=\"NoRead\" />", i);
                    //已读图标
                    sw.WriteLine("<img  id=\"imgFavoriteRead{0}\" src=\"HasRead.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", hasreadHidden);
                    sw.WriteLine("onclick=\"ExchangeRead('sel', '{0}');\"  alt=\"Read\" />", i);
                    sw.WriteLine("</td>");

                    //未读文字
                    sw.WriteLine("<td class=\"styleColomn3\">");
                    sw.WriteLine(
                        "<span id=\"spanFavoriteNoRead{0}\" style =\"cursor:pointer{1}\"", i,
                        unreadHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeRead('nosel', '{0}');\">未读</span>", i);
                    //已读文字
                    sw.WriteLine("<span id=\"spanFavoriteRead{0}\" style =\"cursor:pointer{1}\"", i,
                        hasreadHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeRead('sel', '{0}');\">已读</span>", i);
                    sw.WriteLine("</td>");

                    //最后是文章所属标签
                    sw.WriteLine("<td class=\"styleColomn4\">");
                    sw.WriteLine("<span id=\"spanTagTip{0}\" style=\"cursor:pointer\"", i);
                    sw.WriteLine("onclick=\"ChangeTag('{0}');\">所属标签：</span>", i);
                    // The tag text from GetRelateTagText is written without encoding.
                    sw.WriteLine("<span id=\"spanTag{0}\" style=\"color: #000000\">{1}</span>", i,
                        art.GetRelateTagText());
                    #endregion
                    sw.WriteLine("</td><td></td></tr></table></div></div>");
                }
                sw.WriteLine("</div>");
                // The footer is copied line by line after the container div is closed, the same
                // way as the header.
                using (StreamReader footer = new StreamReader(footerstr))
                {
                    string footerLine;
                    while ((footerLine = footer.ReadLine()) != null)
                    {
                        sw.WriteLine(footerLine);
                    }
                }
            }

            // The returned path is the fixed output file, shared by both overloads.
            return allhtml;
        }

        /// <summary>
        /// 根据文章列表和高亮显示的关键字创建文章列表对应的网页
        /// </summary>
        /// <param name="articles">文章列表</param>
        /// <param name="type">显示类型 Detail表示显示详细，List表示只显示列表，不显示详细</param>
        /// <param name="hightKeyWords">高亮显示的关键字数组</param>
        /// <returns>对应html网页的文件绝对路径</returns>
        public string CreateArticleListWebFile(List<EssayBase> articles, DetailShowCategory type, string[] hightKeyWords)
        {
            string headerstr = Path.Combine(app.MdataDir, "Rss\\Articleheader.rss");
            string footerstr = Path.Combine(app.MdataDir, "Rss\\Articlefooter.rss");
            string allhtml = Path.Combine(app.MdataDir, "Rss\\Articlehtml.rss");

            string tagName = null;
            string detailTagName = null;

            if (type == DetailShowCategory.Detail)
            {
                tagName = HidenDisplay;
                detailTagName = ShowDisplay;
            }
            else if (type == DetailShowCategory.List)
            {
                tagName = ShowDisplay;
                detailTagName = HidenDisplay;
            }

            //收藏行
            string favoritedHidden = "";
            string unfavoritedHidden = "";
            //已读行
            string hasreadHidden = "";
            string unreadHidden = "";

            using (StreamWriter sw = new StreamWriter(allhtml, false, Encoding.UTF8))
            {
                using (StreamReader header = new StreamReader(headerstr))
                {
                    string headerLine;
                    while ((headerLine = header.ReadLine()) != null)
                    {
                        sw.WriteLine(headerLine);
                    }
                }
                sw.WriteLine("<div id=\"divAllArticles\" class=\"maxdiv\">");
                for (int i = 0; i < articles.Count; i++)
                {
                    EssayBase art = articles[i];

                    if (art.IsFavoritedArticle)
                    {
                        unfavoritedHidden = HidenDisplay;
                        favoritedHidden = ShowDisplay;
                    }
                    else
                    {
                        unfavoritedHidden = ShowDisplay;
                        favoritedHidden = HidenDisplay;
                    }

                    if (art.HasRead)
                    {
                        hasreadHidden = ShowDisplay;
                        unreadHidden = HidenDisplay;
                    }
                    else
                    {
                        hasreadHidden = HidenDisplay;
                        unreadHidden = ShowDisplay;
                    }

                    string literatureType = art.HasRead ? "readListTile" : "unReadListTile";

                    sw.WriteLine("<div id=\"divArticle{0}\" class=\"divArticleStyle\">", i);
                    sw.WriteLine("<div style =\"{0}\" class=\"{1}\">", tagName, "listAllStyle");
                    sw.WriteLine("<div style=\"width:100%;\">");
                    sw.WriteLine("<div style=\"float:left; height:28px; padding-top:25%;\">");
                    //加入收藏夹的图标
                    sw.WriteLine("<img id=\"imgNotFav{0}\" src=\"StarNoSel.png\"", i);
                    sw.WriteLine("style =\"line-height: 28px;cursor:pointer{0}\"", unfavoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('nosel', '{0}');\"  alt=\"TitleNoFavorite\" />", i);
                    //取消加入收藏夹的图标
                    sw.WriteLine("<img  id=\"imgFav{0}\" src=\"StarSel.png\"", i);
                    sw.WriteLine("style =\"line-height: 28px;cursor:pointer{0}\"", favoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('sel', '{0}');\"  alt=\"TitleFavorite\" />", i);
                    sw.WriteLine("</div>");
                    sw.WriteLine("<div style=\"cursor:pointer; float:left\" onclick=\"ShowDetail('{0}')\">", i);

                    string title = StringOperatorHelper.RemoveHTMLElement(art.Title);
                    sw.WriteLine("<h2  id=\"ListTitle{0}\" class=\"{1} {2} {3}\">{4}</h2>",
                        i, "listLiterart", literatureType, "listTitle", StringOperatorHelper.HighLightKeyWords(title, hightKeyWords));

                    string describe = art.Description;
                    describe = StringOperatorHelper.RemoveHTMLElement(describe);
                    string limitLenthDescribe = StringOperatorHelper.getStr(describe, 40, "...");
                    sw.WriteLine("<span style=\"cursor:pointer\" class=\"{0} {1}\">{2}</span>",
                        "listLiterart", "listDesc", limitLenthDescribe);

                    string time = art.PubDate.ToString();
                    if (art.PubDate == DateTime.Parse("0001-01-01"))
                    {
                        time = "--";
                    }
                    sw.WriteLine("<span style=\"cursor:pointer\" class=\"time\">{0}</span>", time);

                    sw.WriteLine("</div>");
                    sw.WriteLine("</div>");
                    sw.WriteLine("</div>");
                    sw.WriteLine(
                        "<div id=\"DetailArticle{0}\" style =\"{1}\" class=\"{2}\" onclick=\"ChangeDetailBorder('{3}','{4}')\">",
                        i, detailTagName, "detailContent", type.ToString(), i);
                    sw.WriteLine("<table style=\"width:100%\">");
                    sw.WriteLine("<tr class=\"title\">");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    sw.WriteLine("<td>");
                    sw.WriteLine(
                        "<a href=\"{1}\" style=\"font-size: medium; font-weight: bold\">{2}</a>",
                        art.Link, EncodeLink(art.Link), WebUtility.HtmlEncode(art.Title));
                    sw.WriteLine("</td>");
                    sw.WriteLine("</tr>");
                    sw.WriteLine("<tr>");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    sw.WriteLine(
                        "<td><span class=\"attachedcontent\">RSS源：{0}</span><span class=\"attachedcontent\">&nbsp;&nbsp;&nbsp;发布时间: {1}</span></td>",
                        WebUtility.HtmlEncode(art.FullName), time);
                    sw.WriteLine("</tr><tr\">");
                    sw.WriteLine("<td style=\"width:20px\"></td>");
                    sw
                        .WriteLine(
                        "<td style=\"font-size:16px;font-family: 宋体;\">&nbsp;&nbsp;&nbsp;{0}</td>",
                        StringOperatorHelper.HighLightKeyWords(WebUtility.HtmlEncode(art.Description), hightKeyWords));
                    sw.WriteLine(
                        "</tr></table><table style=\"width:100%; color:#000080\"><tr><td style=\"width:20px\"></td>");
                    #region
                    //1、首先是收藏图标和 删除收藏标签
                    sw.WriteLine("<td class=\"styleColomn1\">");
                    //新增收藏图标
                    sw.WriteLine("<img  id=\"imgFavoriteNoSel{0}\" src=\"StarNoSel.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", unfavoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('nosel', '{0}');\"  alt=\"NoFavorite\" />", i);
                    //取消收藏图标
                    sw.WriteLine("<img  id=\"imgFavoriteSel{0}\" src=\"StarSel.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", favoritedHidden);
                    sw.WriteLine("onclick=\"ExchangeFavorite('sel', '{0}');\"  alt=\"Favorite\" />", i);
                    sw.WriteLine("</td>");

                    //新增收藏文字
                    sw.WriteLine("<td class=\"styleColomn2\">");
                    sw.WriteLine(
                        "<span id=\"spanFavoriteNoSel{0}\"  style =\"cursor:pointer{1}\"", i,
                        unfavoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('nosel', '{0}');\">加入收藏</span>", i);
                    //取消收藏文字
                    sw.WriteLine("<span id=\"spanFavoriteSel{0}\"  style =\"cursor:pointer{1}\"", i,
                        favoritedHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeFavorite('sel', '{0}');\">删除收藏</span>", i);
                    sw.WriteLine("</td>");

                    //2、已读和未读的状态
                    sw.WriteLine("<td class=\"styleColomn1\">");
                    //未读图标
                    sw.WriteLine("<img  id=\"imgFavoriteNoRead{0}\" src=\"Unread.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", unreadHidden);
                    sw.WriteLine("onclick=\"ExchangeRead('nosel', '{0}');\"  alt=\"NoRead\" />", i);
                    //已读图标
                    sw.WriteLine("<img  id=\"imgFavoriteRead{0}\" src=\"HasRead.png\"", i);
                    sw.WriteLine("style =\"width:16px; height:16px; cursor:pointer{0}\"", hasreadHidden);
                    sw.WriteLine("onclick=\"ExchangeRead('sel', '{0}');\"  alt=\"Read\" />", i);
                    sw.WriteLine("</td>");

                    //未读文字
                    sw.WriteLine("<td class=\"styleColomn3\">");
                    sw.WriteLine(
                        "<span id=\"spanFavoriteNoRead{0}\" style =\"cursor:pointer{1}\"", i,
                        unreadHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeRead('nosel', '{0}');\">未读</span>", i);
                    //已读文字
                    sw.WriteLine("<span id=\"spanFavoriteRead{0}\" style =\"cursor:pointer{1}\"", i,
                        hasreadHidden);
                    sw.WriteLine(
                        "onclick=\"ExchangeRead('sel', '{0}');\">已读</span>", i);
                    sw.WriteLine("</td>");

                    //最后是文章所属标签
                    sw.WriteLine("<td class=\"styleColomn2\">");
                    sw.WriteLine("<span id=\"spanTagTip{0}\" style=\"cursor:pointer\"", i);
                    sw.WriteLine("onclick=\"ChangeTag('{0}');\">所属标签：</span>", i);
                    sw.WriteLine("<span id=\"spanTag{0}\" style=\"color: #000000\">{1}</span>", i,
                        art.GetRelateTagText());
                    #endregion
                    sw.WriteLine("</td><td></td></tr></table></div></div>");
                }
                sw.WriteLine("</div>");
                using (StreamReader footer = new StreamReader(footerstr))
                {
                    string footerLine;
                    while ((footerLine = footer.ReadLine()) != null)
                    {
                        sw.WriteLine(footerLine);
                    }
                }
            }

            return allhtml;
        }
    }
}
