/*
 * Saves and restores a tree of feed groups, feeds and favorite tags as XML files in a per-user
 * folder. SaveTreeNodeRelation writes the tree's shape and two view settings to one relation file.
 * The Save overloads walk the tree and write each feed's own data to a file named after its
 * LeafBaseKey. Load reads the relation file back, rebuilds the favorite, system and custom groups
 * under root, and opens each listed feed's data file to restore its settings, articles and the
 * tags those articles belong to. If the relation file is missing, Load clears the user folder and
 * builds a new tree from the system configuration file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using LanraVel;
using CyriTo;

namespace RaltaZa
{
    public class ProfileManager
    {
        /// <summary>
        /// Shared by SaveTreeNodeRelation, TransferObjectToXML, Load, Reset and LoadSystemRSS. Each
        /// of these reads or replaces this field, so a helper works on whichever document the
        /// caller last put here.
        /// </summary>
        XmlDocument xmlDoc;

        /// <summary>
        /// Field initializers run before the constructor body, so app is already set when the
        /// constructor reads app.MdataDir.
        /// </summary>
        IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Full path of the relation file that records the tree's structure. The constructor sets
        /// it.
        /// </summary>
        string rssTreeNodeRelation= String.Empty;
        string rssUserFeedNodePath;
        /// <summary>
        /// The constructor sets this to the same folder as rssUserFeedNodePath. A system feed and a
        /// user feed with the same LeafBaseKey therefore map to the same file.
        /// </summary>
        string rssSystemFeedNodePath;
        string rssSystemConfig;

        /// <summary>
        /// Path buffer used only by Save(EssayGroupBase), which clears it on each call.
        /// LoadFeedData declares its own local builder with the same name.
        /// </summary>
        System.Text.StringBuilder sb = new StringBuilder();

        /// <summary>
        /// The three top-level groups that Load or Reset creates. favoriteNode must be set before
        /// LoadFeedData runs, because each loaded article and its tag lookups use it.
        /// </summary>
        SystemGroup systemNode;
        CustomGroup customNode;
        FavoriteGroup favoriteNode;

        /// <summary>
        /// The tree that Load and Reset fill and that SaveTreeNodeRelation writes out. Replacing it
        /// through the setter changes which tree those methods use.
        /// </summary>
        Root root = new Root();
        public Root Root
        {
            get { return root; }
            set { root = value; }
        }

        public ProfileManager()
        {
            // For example, if UserInfoDir is "D:\U", feed files go to "D:\U\RSSUserInfo\" and the
            // relation file is "D:\U\RSSUserInfo\RSSTreeNodeRelation.rss".
            rssUserFeedNodePath = System.IO.Path.Combine(Authentication.UserInfoDir, "RSSUserInfo\\");
            rssTreeNodeRelation = System.IO.Path.Combine(rssUserFeedNodePath, "RSSTreeNodeRelation.rss");
            rssSystemFeedNodePath = rssUserFeedNodePath;
            rssSystemConfig = System.IO.Path.Combine(app.MdataDir, "RSS\\RSSSystemConfig.rss");

        }

        public void SaveTreeNodeRelation()
        {
            // TransferObjectToXML creates elements through the xmlDoc field, so a new document has
            // to be assigned here first. That keeps the new elements and the RSSTree parent in the
            // same document.
            xmlDoc = new XmlDocument();
            XmlElement node = xmlDoc.CreateElement("RSSTree");
            // Writes the group hierarchy first. The two state elements below are appended after
            // it, as siblings of the top-level groups.
            TransferObjectToXML(root.ChildNodes, node);
            //Save some State Information
            XmlElement elementST = xmlDoc.CreateElement("ShowAllOrUnread");
            elementST.InnerText = root.ShowAllOrUnread.ToString();
            node.AppendChild(elementST);

            XmlElement elementDST = xmlDoc.CreateElement("DetailShowStyle");
            elementDST.InnerText = root.DetailShowStyle.ToString();
            node.AppendChild(elementDST);

            xmlDoc.AppendChild(node);

            XmlTextWriter xmlWrite = null;
            try
            {
                // Encoding.Default is the system's default encoding, so the file is read back
                // correctly only where Load sees the same encoding, or where the XML declaration
                // names it.
                xmlWrite = new XmlTextWriter(rssTreeNodeRelation, Encoding.Default);
                xmlWrite.Formatting = Formatting.Indented;
                xmlDoc.Save(xmlWrite);
            }
            finally
            {
                if (xmlWrite != null)
                {
                    // Closing in finally releases the file even when Save throws. The exception
                    // still propagates, so the sync flag below is set only after a successful
                    // write.
                    xmlWrite.Close();
                }
            }
            DraviNix.ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true; // 上传订阅
        }

        /// <summary>
        /// 保存指定的FeedBase为文件串
        /// </summary>
        /// <param name="feedBase"></param>
        public void Save(EssayGroupBase feedBase)
        {
            if (feedBase != null)
            {
                // The feed first rebuilds its own XmlDoc from its current state. The file saved
                // below is that document.
                feedBase.TransferObjectToXml();

                sb.Length = 0;
                if (feedBase.IsSystem)
                {
                    sb.Append(rssSystemFeedNodePath);
                }
                else
                {
                    sb.Append(rssUserFeedNodePath);
                }

                // For example, LeafBaseKey 42 gives "<folder>\42.rss". This is the same name
                // LoadFeedData builds from the LeafBaseKey attribute when it reads the feed back.
                sb.Append(feedBase.LeafBaseKey);
                sb.Append(".rss");
                feedBase.XmlDoc.Save(sb.ToString());
            }
        }

        /// <summary>
        /// 保存指定集合的FeedBase
        /// </summary>
        /// <param name="feedBases"></param>
        public void Save(List<EssayGroupBase> feedBases)
        {
            // Each feed goes to its own file, so one failed save throws and leaves the later feeds
            // in the list unsaved.
            foreach (EssayGroupBase feedBase in feedBases)
            {
                Save(feedBase);
            }
        }

        public void Save(Organize group)
        {
            // Goes down only one level: the foreach casts every child of the group to
            // EssayGroupBase.
            foreach (EssayGroupBase feedBase in group.ChildNodes)
            {
                Save(feedBase);
            }
        }

        public void Save(CustomGroup customGroup)
        {
            //一层一层迭代下去
            foreach (NodeBase nodeBase in customGroup.ChildNodes)
            {
                // An Organize writes the feeds directly under it. A node that is neither an
                // Organize nor an EssayGroupBase is skipped.
                if (nodeBase is Organize)
                {
                    Save(nodeBase as Organize);
                }
                else if (nodeBase is EssayGroupBase)
                {
                    Save(nodeBase as EssayGroupBase);
                }
            }
        }

        public void Save(SystemGroup systemGroup)
        {
            //一层一层迭代下去
            foreach (NodeBase nodeBase in systemGroup.ChildNodes)
            {
                // Same walk as the CustomGroup overload, applied to the system branch.
                if (nodeBase is Organize)
                {
                    Save(nodeBase as Organize);
                }
                else if (nodeBase is EssayGroupBase)
                {
                    Save(nodeBase as EssayGroupBase);
                }
            }
        }

        /// <summary>
        /// 不能光保存选中子节点，还得把索引(树节点信息保存起来)
        /// 树节点以递归方式进行保存
        /// </summary>
        /// <param name="rootGroup"></param>
        public void Save(Root rootGroup)
        {
            // Only CustomGroup and SystemGroup children are followed. The favorite group and any
            // other root child write no files here, and the relation file itself is written only
            // by SaveTreeNodeRelation.
            foreach (NodeBase nodeBase in rootGroup.ChildNodes)
            {
                if (nodeBase is CustomGroup)
                {
                    Save(nodeBase as CustomGroup);
                }
                else if (nodeBase is SystemGroup)
                {
                    Save(nodeBase as SystemGroup);
                }
            }
        }

        public void Load()
        {
            xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities in the loaded file are not fetched.
            xmlDoc.XmlResolver = null;
            if (File.Exists(rssTreeNodeRelation))
            {
                // Structure comes from the relation file. Each feed's contents are read later, in
                // LoadFeedData, from its own keyed file.
                xmlDoc.Load(rssTreeNodeRelation);
                //先创建树节点，再创建对应的子节点（包括数据）
                TransferXMLToObject(xmlDoc.DocumentElement.ChildNodes);
            }
            else
            {
                // Reset receives the same object as the xmlDoc field. LoadSystemRSS relies on
                // this, because it reads the field after Reset loads the system config into its
                // parameter.
                Reset(xmlDoc);
            }
        }

        private void TransferObjectToXML(List<NodeBase> nodes, XmlElement parentNode)
        {
            foreach (NodeBase node in nodes)
            {
                // Only OrganizeBase nodes are written. Any other node type in a list is left out
                // of the relation file, along with everything below it.
                if (node is OrganizeBase)
                {
                    OrganizeBase organizeBase = node as OrganizeBase;
                    XmlElement element = organizeBase.TransferObjectToXml(xmlDoc);
                    // The element is attached before its children are written, so each level nests
                    // inside its parent, mirroring the in-memory tree.
                    parentNode.AppendChild(element);
                    TransferObjectToXML(organizeBase.ChildNodes, element);
                }
            }
        }
        private void TransferXMLToObject(XmlNodeList childNodes)
        {
            // Reused as the out argument for every MoveNode and LoadFeedData call, so it holds
            // only the most recent message.
            String errorText=null;
            foreach (XmlNode childNode in childNodes)
            {
                // Elements are handled in file order, and names not listed here are ignored.
                // Because feeds in the system and custom groups use favoriteNode, FavoriteGroup
                // has to appear before those elements.
                switch (childNode.Name)
                {
                    case "FavoriteGroup":
                        // Only Focuse and IsExpand are read for this group. Its two built-in tags
                        // are recreated below, and user tags come back later from each article's
                        // Parents list.
                        favoriteNode = Factory.CreateNode(NodeCategory.FavoriteGroup, null, true) as FavoriteGroup;//收藏分类
                        //注意要加入来
                        favoriteNode.MoveNode(this.root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                        //加载收藏集合信息
                        favoriteNode.Focuse = bool.Parse(childNode.Attributes["Focuse"].Value);
                        // A missing attribute makes the indexer return null and the access throw.
                        // Text other than True or False makes bool.Parse throw, which ends the
                        // whole load.
                        favoriteNode.IsExpand = bool.Parse(childNode.Attributes["IsExpand"].Value);

                        NodeBase allFavorite = Factory.CreateNode(NodeCategory.CustomTag, "全部收藏", true);
                        NodeBase noneTag = Factory.CreateNode(NodeCategory.CustomTag, "无标签", true);
                        allFavorite.MoveNode(favoriteNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                        noneTag.MoveNode(favoriteNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                        break;
                    case "SystemGroup":
                        // Groups under the system branch are created with the last argument true.
                        // The custom branch below passes false for its groups.
                        systemNode = Factory.CreateNode(NodeCategory.SystemGroup, null, true) as SystemGroup;//系统分类
                        systemNode.MoveNode(this.root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                        systemNode.Focuse = bool.Parse(childNode.Attributes["Focuse"].Value);
                        systemNode.IsExpand = bool.Parse(childNode.Attributes["IsExpand"].Value);

                        foreach (XmlNode item in childNode.ChildNodes)
                        {
                            switch (item.Name)
                            {
                                // A Group element holds feed elements, which go to the list
                                // overload of LoadFeedData. A Feed element sitting directly under
                                // the branch is attached to the branch itself.
                                case "Group":
                                    Organize newGroup;
                                    newGroup = Factory.CreateNode(NodeCategory.Group, item.Attributes["DisplayName"].Value, true) as Organize;
                                    newGroup.MoveNode(systemNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                                    newGroup.IsExpand = bool.Parse(item.Attributes["IsExpand"].Value);
                                    newGroup.Focuse = bool.Parse(item.Attributes["Focuse"].Value);
                                    LoadFeedData(newGroup, item.ChildNodes, out errorText);
                                    break;
                                case "Feed":
                                    LoadFeedData(systemNode, item, out errorText);
                                    break;
                            }
                        }

                        break;
                    case "CustomGroup":
                        customNode = Factory.CreateNode(NodeCategory.CustomGroup, null, true) as CustomGroup;//自定义分类
                        customNode.MoveNode(root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                        customNode.Focuse = bool.Parse(childNode.Attributes["Focuse"].Value);
                        customNode.IsExpand = bool.Parse(childNode.Attributes["IsExpand"].Value);
                        foreach (XmlNode item in childNode.ChildNodes)
                        {
                            switch (item.Name)
                            {
                                case "Group":
                                    Organize newGroup;
                                    newGroup = Factory.CreateNode(NodeCategory.Group, item.Attributes["DisplayName"].Value, false) as Organize;
                                    newGroup.MoveNode(customNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                                    newGroup.IsExpand = bool.Parse(item.Attributes["IsExpand"].Value);
                                    newGroup.Focuse = bool.Parse(item.Attributes["Focuse"].Value);
                                    LoadFeedData(newGroup, item.ChildNodes, out errorText);
                                    break;
                                case "Feed":
                                    LoadFeedData(customNode, item, out errorText);
                                    break;

                            }
                        }
                        break;
                    case "ShowAllOrUnread":
                        // Enum.Parse throws if the text names no member of the enum, so a relation
                        // file saved by another build can stop the load at this point.
                        root.ShowAllOrUnread = (ShowAllOrUnreadCategory)Enum.Parse(typeof(ShowAllOrUnreadCategory), childNode.InnerText);
                        break;
                    case "DetailShowStyle":
                        root.DetailShowStyle = (DetailShowCategory)Enum.Parse(typeof(DetailShowCategory), childNode.InnerText);
                        break;
                }
            }
        }

        /// <summary>
        /// 把一个XML节点转成FeedBase对象，进而加入到parent之中
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="childNode"></param>
        /// <param name="errorText"></param>
        private void LoadFeedData(OrganizeBase parent, XmlNode childNode, out string errorText)
        {
            // A local builder, so the path built here is separate from the sb field used by Save.
            StringBuilder sb = new StringBuilder();
            errorText = string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            TagBase tag = null;

            bool isSystem = bool.Parse(childNode.Attributes["IsSystem"].Value);

            String displayName = null;
            String url = null;

            // Only FeedNode and CustomTag are handled in the switch below. For any other value tag
            // stays null.
            NodeCategory nodeType = StringOperatorHelper.StringToEnum(childNode.Attributes["NodeType"].Value);

            // Parsed as an int for the node. The raw attribute text is reused below to build the
            // file name, so both refer to the same key.
            int leafKey = int.Parse(childNode.Attributes["LeafBaseKey"].Value);

            foreach (XmlNode item in childNode.ChildNodes)
            {
                switch (item.Name)
                {
                    case "DisplayName":
                        displayName = item.InnerText;
                        break;
                    case "URL":
                        url = item.InnerText;
                        break;
                }
            }

            //创建节点信息
            switch (nodeType)
            {
                case NodeCategory.FeedNode:
                    // The node is created from the URL and attached to the parent before its data
                    // file is read. A feed whose file is missing still appears in the tree, with
                    // only LeafBaseKey set.
                    tag = Factory.CreateNode(url, displayName, isSystem);
                    tag.MoveNode(parent, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                    EssayGroupBase group = tag as EssayGroupBase;
                    group.Url = url;
                    break;
                case NodeCategory.CustomTag:
                    tag = Factory.CreateNode(NodeCategory.CustomTag, displayName, isSystem) as TagBase;
                    tag.MoveNode(parent, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                    break;
            }

            tag.LeafBaseKey = leafKey;

            //所以子节点信息
            if (isSystem)
            {
                // Both branches build "<folder><LeafBaseKey>.rss". The two folder fields hold the
                // same path, so they resolve to the same file.
                sb.Append(this.rssSystemFeedNodePath);
                sb.Append(childNode.Attributes["LeafBaseKey"].Value);
                sb.Append(".rss");
                string fileName = sb.ToString();
                if (File.Exists(fileName))
                {
                    doc.Load(sb.ToString());
                }
                else
                {
                    // Returning here skips all property and article loading for this node.
                    return;
                }
            }
            else
            {
                sb.Append(this.rssUserFeedNodePath);
                sb.Append(childNode.Attributes["LeafBaseKey"].Value);
                sb.Append(".rss");
                string fileName = sb.ToString();
                if (File.Exists(fileName))
                {
                    doc.Load(sb.ToString());
                }
                else
                {
                    return;
                }
            }

            #region Feed属性设置
            // Defaults used when the feed file has no matching element. For example, a file with
            // no UpdateInterval keeps 15, and one with no PrevUpdateTime keeps the current time.
            bool focus = false;
            string feedTitle= string.Empty;
            String link= string.Empty;
            String description = string.Empty;

            int ttl = 0;
            UpdateCategory updateType = UpdateCategory.NoUpdate;
            int updateInterval = 15;
            DateTime prevUpdateTime = DateTime.Now;
            bool isLoadArticles = false;
            #endregion

            foreach (XmlNode item in doc.DocumentElement.ChildNodes)
            {
                switch (item.Name)
                {
                    case "Focuse":
                        focus = bool.Parse(item.InnerText);
                        break;
                    case "FeedTitle":
                        feedTitle = item.InnerText;
                        break;
                    case "Articles":
                        EssayMinBase articleMin = null;
                        foreach (XmlNode article in item.ChildNodes)
                        {
                            // Each article is linked to its feed or tag node and to the favorite
                            // group. It is added to tag.Essay only after all of its fields are
                            // read.
                            articleMin = new EssayMinBase(tag,favoriteNode);
                            foreach (XmlNode articleChild in article.ChildNodes)
                            {
                                switch (articleChild.Name)
                                {
                                    case "Title":
                                        articleMin.Title = articleChild.InnerText;
                                        break;
                                    case "Description":
                                        articleMin.Description = articleChild.InnerText;
                                        break;
                                    case "Link":
                                        articleMin.Link = articleChild.InnerText;
                                        break;
                                    case "PubDate":
                                        // DateTime.Parse uses the current culture, so a date
                                        // written under a different culture may fail to parse
                                        // here.
                                        articleMin.PubDate = DateTime.Parse(articleChild.InnerText);
                                        break;
                                    case "HasRead":
                                        articleMin.HasRead = bool.Parse(articleChild.InnerText);
                                        break;
                                    case "Parents":
                                        #region TagState

                                        //由于对tag和FeedBase的保存并不是同时进行的，导致二者之间出现矛盾，现在来处理正确的关系
                                        string[] names = articleChild.InnerText.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                                        // Tags are matched or created only when more than one name
                                        // is listed. With a single name, nothing happens in this
                                        // block.
                                        if (names.Length > 1)
                                        {
                                            foreach (string name in names)
                                            {
                                                //遍历以前是否存在
                                                bool isTagNotExist = true;
                                                // Every child of the favorite group is checked
                                                // without stopping at the first match, so an article
                                                // is added to each tag that has that display name.
                                                foreach (NodeBase node in favoriteNode.ChildNodes)
                                                {
                                                    CustomTag internalTag = node as CustomTag;
                                                    if (internalTag.DisplayName == name)
                                                    {
                                                        internalTag.AddArticle(articleMin);
                                                        isTagNotExist = false;
                                                    }
                                                }

                                                if (isTagNotExist)
                                                {
                                                    // New tags are created with the last argument false,
                                                    // unlike the two built-in tags, which use true.
                                                    CustomTag newTag = Factory.CreateNode(NodeCategory.CustomTag, name, false) as CustomTag;
                                                    newTag.MoveNode(favoriteNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                                                    newTag.AddArticle(articleMin);
                                                }
                                            }
                                        }
                                        #endregion
                                        break;
                                }
                            }
                            // Added after the Parents loop, so the article is already attached to
                            // its tags by the time it joins the feed's list.
                            tag.Essay.Add(articleMin);
                        }

                        break;
                    case "Link":
                        link = item.InnerText;
                        break;
                    case "Description":
                        description = item.InnerText;
                        break;
                    case "TTL":
                        ttl = int.Parse(item.InnerText);
                        break;
                    case "UpdateType":
                        updateType = (UpdateCategory)Enum.Parse(typeof(UpdateCategory), item.InnerText);
                        break;
                    case "UpdateInterval":
                        updateInterval = int.Parse(item.InnerText);
                        break;
                    case "PrevUpdateTime":
                        prevUpdateTime = DateTime.Parse(item.InnerText);
                        break;
                    case "IsLoadArticles":
                        isLoadArticles = bool.Parse(item.InnerText);
                        break;

                }
            }
            // Focuse applies to both node kinds. The feed settings below apply only to FeedNode,
            // since a CustomTag has no such fields to set here.
            tag.Focuse = focus;
            //对FeedNode进行赋值
            if (nodeType == NodeCategory.FeedNode)
            {
                EssayGroupBase feedNode = tag as EssayGroupBase;
                feedNode.FeedTitle = feedTitle;
                feedNode.Link = link;
                feedNode.Description = description;
                feedNode.TTL = ttl;
                feedNode.UpdateType = updateType;
                feedNode.UpdateInterval = updateInterval;
                feedNode.PrevUpdateTime = prevUpdateTime;
                feedNode.IsLoadArticles = isLoadArticles;
            }
        }

        /// <summary>
        /// 加载属于parent的
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="xmlNodeList"></param>
        /// <param name="errorText"></param>
        private void LoadFeedData(OrganizeBase parent, XmlNodeList xmlNodeList, out string errorText)
        {
            // Starts as empty so an empty list still leaves it set. Otherwise it ends with the
            // value from the last item.
            errorText = string.Empty;
            foreach (XmlNode item in  xmlNodeList)
            {
                LoadFeedData(parent, item, out errorText);
            }
        }

        /// <summary>
        /// 若第一次进入，则作一些初始化操作，比如建立目录，添加一些系统的RSS
        /// </summary>
        /// <param name="xmlDocument"></param>
        private void Reset(XmlDocument xmlDocument)
        {
            //删除掉存储该信息的文件夹
            if (Directory.Exists(this.rssUserFeedNodePath))
            {
                // Recursive delete: every feed file and any old relation file in the user folder
                // is removed before the tree is rebuilt.
                Directory.Delete(rssUserFeedNodePath, true);
            }
            Directory.CreateDirectory(this.rssUserFeedNodePath);

            //创建新的文件夹
            favoriteNode = Factory.CreateNode(NodeCategory.FavoriteGroup, null, true) as FavoriteGroup;
            systemNode = Factory.CreateNode(NodeCategory.SystemGroup, null, true) as SystemGroup;
            // Created in the same order Load expects, favorite first, so favoriteNode exists
            // before any feed data is loaded.
            customNode = Factory.CreateNode(NodeCategory.CustomGroup, null, true) as CustomGroup;

            string errorText;

            //放到ROOT结点之下
            favoriteNode.MoveNode(root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
            systemNode.MoveNode(root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
            customNode.MoveNode(root, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);

            //收藏分类 作一些初始化操作
            NodeBase allFavoriteChild = Factory.CreateNode(NodeCategory.CustomTag, "全部收藏", true);//所有收藏
            NodeBase noneTagFavoriteChild = Factory.CreateNode(NodeCategory.CustomTag, "无标签", true);//无标签收藏

            allFavoriteChild.MoveNode(favoriteNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
            noneTagFavoriteChild.MoveNode(favoriteNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);

            //系统分类，读取RSSSystemConfig.rss 文件

            xmlDocument.Load(rssSystemConfig);
            // systemNode is the one created just above, so the config's groups and feeds are
            // attached to the new system branch.
            LoadSystemRSS(systemNode, out errorText);
        }

        private void LoadSystemRSS(NodeBase systemNode, out string errorText)
        {
            errorText = null;
            // Reads the xmlDoc field rather than a parameter. This matches what Reset loaded only
            // because Load passed that same document to Reset.
            foreach (XmlNode item in xmlDoc.DocumentElement.ChildNodes)
            {
                // Each top-level element becomes a system group, named by the value of its first
                // attribute, whatever that attribute is called.
                NodeBase itemClass = Factory.CreateNode(NodeCategory.Group, item.Attributes[0].Value, true);
                itemClass.MoveNode(systemNode, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);

                //加载RSS
                foreach (XmlNode rss in item.ChildNodes)
                {
                    // Each child element is a feed. Its inner text is the URL, its first attribute
                    // is the display name, and it is created as a system node.
                    NodeBase rssNode = Factory.CreateNode(rss.InnerText, rss.Attributes[0].Value, true);
                    rssNode.MoveNode(itemClass, NodeMoveCategory.EnterToChild, MoveType.AddItem, out errorText);
                }
            }
        }
    }

}
