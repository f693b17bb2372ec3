/*
 * Models a leaf node that owns a list of articles. It offers a lazily defaulted key, a readable
 * path, keyword filtering, and on-demand loading of feed articles. When a feed node has not loaded
 * its articles, GetArticles downloads the feed to a temporary file, loads it and deletes it.
 * TransferObjectToXml rebuilds xmlDoc from the focus flag and each article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using LanraVel;
using System.Xml;
using System.Net;
using CyriTo;

namespace RaltaZa
{
    /// <summary>
    /// 最末级的节点（节点的操作方法统一在父类的基本节点中）
    /// </summary>
    [Serializable]
    public abstract class TagBase:NodeBase
    {
        /// <summary>
        /// 订阅源链接
        /// </summary>
        protected List<EssayBase> _essay;
        /// <summary>
        /// xml结构体
        /// </summary>
        protected XmlDocument xmlDoc;

        /// <summary>
        /// Zero means unset; LeafBaseKey then falls back to the hash code.
        /// </summary>
        protected int leafBaseKey;

        private string filePath = String.Empty;
        /// <summary>
        /// 服务接口
        /// </summary>
        CyriTo.IApp app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();

        public TagBase(NodeCategory nodeType):base(nodeType)
        {
            _essay = new List<EssayBase>();
        }

        public List<EssayBase> Essay
        {
            get { return _essay; }
        }
        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
        }

        /// <summary>
        /// 每个叶子节点的Key值
        /// </summary>
        public int LeafBaseKey
        {
            get
            {
                // The first read while the key is 0 stores GetHashCode, and later reads return
                // that stored value. Setting the key back to 0 re-enables the fallback.
                if (leafBaseKey == 0)
                {
                    leafBaseKey = this.GetHashCode();
                }
                return leafBaseKey;
            }
            set { leafBaseKey = value; }
        }

        /// <summary>
        /// 该项目的绝对路径
        /// </summary>
        public string FullPathName
        {
            // Walks up through the parents, prepending each name with " -> ", and stops at the
            // Root node (which is left out) or at null. For example, Root > Tech > News > this
            // gives "Tech -> News -> this node's name". A detached node gives just its
            // DisplayName.
            get
            {
                StringBuilder result = new StringBuilder();
                result.Insert(0, this.DisplayName);
                NodeBase node = this.Parent;
                while (node!=null && node.NodeType != NodeCategory.Root)
                {
                    result.Insert(0, node.DisplayName + " -> ");
                    node = node.Parent;
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// 获取所有文章
        /// </summary>
        /// <returns>返回所有文章列表，如果没有对应文章，返回空列表</returns>
        public override List<EssayBase> GetArticles()
        {
            return GetArticles(null);
        }

        /// <summary>
        /// 根据关键字获取文章
        /// </summary>
        /// <param name="keywords">关键字列表</param>
        /// <returns>文章列表</returns>
        public override List<EssayBase> GetArticles(string[] keywords)
        {
            // Keeps an article only if every keyword occurs in its title or description, counting
            // each keyword at most once per article. Matching uses ordinal, case-sensitive
            // Contains. An empty array gives 0 == 0, so every article is returned. Duplicate
            // article entries are returned once.
            List<EssayBase> result = new List<EssayBase>();

            if (keywords != null)
            {
                foreach (EssayBase essay in _essay)
                {
                    int orFlag = 0;
                    foreach (string keyword in keywords)
                    {
                        if (essay.Title.Contains(keyword) || essay.Description.Contains(keyword))
                        {
                            orFlag++;
                        }
                    }
                    if (orFlag == keywords.Length && !result.Contains(essay))
                    {
                        result.Add(essay);
                    }
                }
            }
            else
            {
                // With null keywords, a feed node that has not loaded its articles first downloads
                // its Url to a file with a GUID name under MdataDir\RSS. It loads from that file,
                // then deletes it. Any download or load error is swallowed, and the method returns
                // whatever _essay holds.
                if (this.NodeType == NodeCategory.FeedNode)
                {
                    EssayGroupBase feed = this as EssayGroupBase;

                    if (!feed.IsLoadArticles)
                    {
                        string tempFilePath = Path.Combine(Path.Combine(app.MdataDir, "RSS"), Guid.NewGuid().ToString() + ".feed");
                        WebClient wc = null;
                        try
                        {
                            using (wc = new WebClient())
                            {
                                wc.DownloadFile(feed.Url, tempFilePath);
                                feed.LoadArticles(tempFilePath);
                                File.Delete(tempFilePath);
                                // Only set after a successful download, and it holds the name of a
                                // file that was already deleted.
                                filePath = tempFilePath;
                            }
                        }
                        catch
                        {
                            // 下载或加载失败时忽略
                            if (wc != null) { wc.Dispose(); }
                        }
                    }
                }
                foreach (EssayBase essay in _essay)
                {
                    if (!result.Contains(essay))
                    {
                        result.Add(essay);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// File.Delete does nothing for a path that does not exist, but throws ArgumentException
        /// while filePath is still empty, that is, before any successful download.
        /// </summary>
        public void DeleteTempFile()
        {
            File.Delete(filePath);
        }

        /// <summary>
        /// 获取节点到根节点的有序列表，根节点除外
        /// </summary>
        /// <returns>节点有序列表</returns>
        public List<NodeBase> GetSortPathList()
        {
            // The do-while always includes this node, then prepends each ancestor until Root or
            // null. The result is ordered from the top, for example [Tech, News, this].
            List<NodeBase> result = new List<NodeBase>();
            NodeBase nd = this;

            do
            {
                result.Insert(0, nd);
                nd = nd.Parent;
            } while (nd != null && nd.NodeType != NodeCategory.Root);
            return result;
        }
        /// <summary>
        /// 将TagBase类的结构转化为XML结构
        /// </summary>
        /// <returns>xml文件</returns>
        public virtual XmlDocument TransferObjectToXml()
        {
            // Each call replaces xmlDoc with a new document, which XmlDoc then exposes.
            this.xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("FeedNode");

            XmlElement selected = xmlDoc.CreateElement("Focuse");
            selected.InnerText = this.Focuse.ToString();
            root.AppendChild(selected);

            StringBuilder strtemp = new StringBuilder();
            XmlElement xmlArticles = xmlDoc.CreateElement("Articles");
            foreach (EssayBase essay in _essay)
            {
                XmlElement article = xmlDoc.CreateElement("Article");
                //title节点
                XmlElement title = xmlDoc.CreateElement("Title");
                title.InnerText = essay.Title;
                article.AppendChild(title);
                //Description节点
                XmlElement Description = xmlDoc.CreateElement("Description");
                Description.InnerText = essay.Description;
                article.AppendChild(Description);
                //Link节点
                XmlElement Link = xmlDoc.CreateElement("Link");
                Link.InnerText = essay.Link;
                article.AppendChild(Link);
                //PubDate节点
                XmlElement PubDate = xmlDoc.CreateElement("PubDate");
                // PubDate and HasRead are written with ToString, so the date text follows the
                // current culture.
                PubDate.InnerText = essay.PubDate.ToString();
                article.AppendChild(PubDate);
                //HasRead节点
                XmlElement HasRead = xmlDoc.CreateElement("HasRead");
                HasRead.InnerText = essay.HasRead.ToString();
                article.AppendChild(HasRead);
                //应该遍历Parents列表保存每个节点
                XmlElement Parents = xmlDoc.CreateElement("Parents");
                // The builder is shared across articles and cleared for each one.
                strtemp.Length = 0;
                for (int pos = 0; pos < essay.Parents.Count; pos++)
                {
                    // Parent names are joined with commas, skipping this node. A comma follows
                    // every name whose position is not the last, so [A, this] gives "A," while
                    // [this, A] gives "A".
                    if (!essay.Parents[pos].Equals(this))
                    {
                        strtemp.Append(essay.Parents[pos].DisplayName);
                        if (pos != essay.Parents.Count - 1)
                        {
                            strtemp.Append(",");
                        }
                    }
                }
                Parents.InnerText = strtemp.ToString();
                article.AppendChild(Parents);
                xmlArticles.AppendChild(article);
            }
            root.AppendChild(xmlArticles);
            xmlDoc.AppendChild(root);
            return xmlDoc;
        }

        /// <summary>
        /// 删除文章关联的标签
        /// </summary>
        /// <param name="article">文章</param>
        public abstract void RemoveRelateArticle(EssayBase article);
    }
}
