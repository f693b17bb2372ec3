/*
 * Abstract feed source: a FeedNode tree node that stores channel metadata, an update policy and
 * the articles fetched for it. ShouldFetchArtilces turns the policy and the time since
 * PrevUpdateTime into a yes or no. Subclasses do the fetching in RealFetchArticles and the loading
 * from a local file in LoadArticles. The overrides decide how this feed takes part in a removal
 * request, unlink articles from it, and add its settings to the XML built by the base class.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RaltaZa
{
    /// <summary>
    /// 文章聚合源基类
    /// </summary>
    [Serializable()]
    public abstract class EssayGroupBase : TagBase
    {
        #region 构造函数
        // 构造函数
        public EssayGroupBase(string url, bool isSystem)
            : base(NodeCategory.FeedNode)
        {
            // Defaults are empty texts, TTL 0, a 15-minute interval and NoUpdate, so a new feed is
            // never due until its update type is changed.
            _feedTitle = string.Empty;
            _description = string.Empty;
            _link = string.Empty;
            _ttl = 0;
            _updateInterval = 15;
            _updateType = UpdateCategory.NoUpdate;

            _url = url;
            // A fixed past time, so once updating is enabled the first check already finds the
            // wait exceeded.
            _prevUpdateTime = new DateTime(2000, 1, 1, 0, 0, 0, 0);

            this.IsSystem = isSystem;
        }
        #endregion

        #region 成员  _feedTitle,_url,_link,_description,_ttl,,_updateType,_updateInterval,_prevUpdateTime
        // “聚合源”名称，即？feed元素包裹下的？title元素
        private string _feedTitle;
        // “feed”的url，即网址
        private string _url;
        // “聚合源”链接，即？feed元素包裹下的？link元素
        private string _link;
        // “聚合源”描述，即？feed元素包裹下的？description元素
        private string _description;
        // RSS元素，ttl子元素（TTL全名Time to live，意思即这一频道在一次检查更新之后，应该在缓存中保存的分钟数）
        private int _ttl;
        // 更新类型
        private UpdateCategory _updateType;
        // 多长时间更新频道(这样可以保证不会太频繁地请求订阅源)
        private int _updateInterval;
        // 上次更新时间
        private DateTime _prevUpdateTime;
        // 是否已经加载了feed内部文章
        private bool isLoadArticles;
        #endregion

        #region 属性  _feedTitle,_url,_link,_description,_ttl,,_updateType,_updateInterval,_prevUpdateTime
        public string FeedTitle
        {
            get { return _feedTitle; }
            set { _feedTitle = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public int TTL
        {
            get { return _ttl; }
            set { _ttl = value; }
        }

        public UpdateCategory UpdateType
        {
            get { return _updateType; }
            set { _updateType = value; }
        }

        public int UpdateInterval
        {
            get { return _updateInterval; }
            set { _updateInterval = value; }
        }

        public DateTime PrevUpdateTime
        {
            get { return _prevUpdateTime; }
            set { _prevUpdateTime = value; }
        }

        // 是否已经加载了feed内部文章
        public bool IsLoadArticles
        {
            get { return isLoadArticles; }
            set { isLoadArticles = value; }
        }
        #endregion

        #region 方法
        // 获取是否应该更新
        public bool ShouldFetchArtilces()
        {
            // 默认的更新间隔
            int waitMinutes = this.UpdateInterval;

            // 不更新的策略直接返回
            if (UpdateType == UpdateCategory.NoUpdate)
                return false;
            // ProviderSuggestion uses the feed's TTL in minutes, or 60 when TTL is 0. Every other
            // non-NoUpdate type keeps UpdateInterval.
            if (UpdateType == UpdateCategory.ProviderSuggestion)
            {
                if (TTL == 0)
                    waitMinutes = 60;
                else
                    waitMinutes = TTL;
            }

            TimeSpan elapsedTime = DateTime.Now - PrevUpdateTime;
            // The test is strictly greater: with a 15-minute wait, 15.0 minutes elapsed is not due
            // and 15.5 is. DateTime.Now is local time, so PrevUpdateTime has to be local too for
            // the difference to hold.
            if (elapsedTime.TotalMinutes > waitMinutes)
            {
                return true;
            }

            return false;
        }

        #region override
        // 能够删除源的子节点，只会是自定义tag
        // 能够删除自定义tag的子节点的，可能是源，可能是自定义tag
        // 因为最多只有两层，所以自己就是孩子节点的情况放在父类了。
        public override List<EssayGroupBase> GetFetchFeedExceptChild(NodeBase childNode, out List<EssayGroupBase> childFeeds)
        {
            List<EssayGroupBase> result = new List<EssayGroupBase>();
            childFeeds = new List<EssayGroupBase>();
            // When the node being removed is this feed itself, it is reported in childFeeds and
            // the result stays empty. Otherwise this feed is returned in the result.
            if (this == childNode)
            {
                // 自己
                childFeeds.Add(this);
            }
            else
            {
                result.Add(this);
            }
            return result;
        }

        /// <summary>
        /// RemoveAllRelatedFeed takes the article out of the Essay list of every feed parent and
        /// drops those parents from it. The later Essay.Remove also covers the case where this feed
        /// is not among the article's Parents.
        /// </summary>
        public override void RemoveRelateArticle(EssayBase article)
        {
            if (article == null)
                return;

            // 如果不包括，返回
            if (!Essay.Contains(article))
                return;
            // 1.移除文章父母容器关系中的聚合feed容器
            article.RemoveAllRelatedFeed();
            // 2.删除文章
            Essay.Remove(article);
        }

        // 清空文章
        public override void ClearArticles()
        {
            // Only this feed's list is emptied. Unlike CustomTag.ClearArticles, the articles'
            // Parents lists are not touched.
            Essay.Clear();
        }

        // 把源的属性转换为xml
        public override XmlDocument TransferObjectToXml()
        {
            // Every setting is appended under doc.FirstChild, so the base document's first child
            // must be the element for this node.
            XmlDocument doc = base.TransferObjectToXml();

            // 创建一个属性，用来保存feed的名字
            XmlElement feedtitleNode = doc.CreateElement("FeedTitle");
            feedtitleNode.InnerText = this._feedTitle;
            doc.FirstChild.AppendChild(feedtitleNode);

            // 创建一个属性，用来保存feed的链接url
            XmlElement feedlinkNode = doc.CreateElement("Link");
            feedlinkNode.InnerText = this._link;
            doc.FirstChild.AppendChild(feedlinkNode);

            // 创建一个属性，用来保存feed的描述
            XmlElement feedDescriptionNode = doc.CreateElement("Description");
            feedDescriptionNode.InnerText = this._description;
            doc.FirstChild.AppendChild(feedDescriptionNode);

            XmlElement ttlNode = doc.CreateElement("TTL");
            ttlNode.InnerText = this._ttl.ToString();
            doc.FirstChild.AppendChild(ttlNode);

            XmlElement updateTypeNode = doc.CreateElement("UpdateType");
            // UpdateType is written as the enum member name, IsLoadArticles as True or False, and
            // PrevUpdateTime as DateTime.ToString text in the current culture's format.
            updateTypeNode.InnerText = this._updateType.ToString();
            doc.FirstChild.AppendChild(updateTypeNode);

            XmlElement updateIntervalNode = doc.CreateElement("UpdateInterval");
            updateIntervalNode.InnerText = this._updateInterval.ToString();
            doc.FirstChild.AppendChild(updateIntervalNode);

            XmlElement prevUpdateTimeNode = doc.CreateElement("PrevUpdateTime");
            prevUpdateTimeNode.InnerText = this._prevUpdateTime.ToString();
            doc.FirstChild.AppendChild(prevUpdateTimeNode);

            XmlElement isLoadArticlesNode = doc.CreateElement("IsLoadArticles");
            isLoadArticlesNode.InnerText = this.isLoadArticles.ToString();
            doc.FirstChild.AppendChild(isLoadArticlesNode);

            return doc;
        }
        #endregion

        #region 子类实现

        // 实时获取文章序列
        public abstract bool RealFetchArticles();
        // 从本地文件反序列化出来，更新文章队列
        public abstract bool LoadArticles(string feedFile);
        #endregion

        #endregion
    }
}
