/*
 * Abstract base for one article, identified by its Link. An article can belong to a feed (an
 * EssayGroupBase) and to any number of custom tags at once, all held in the _parents list. Tags
 * and feeds keep their own Essay lists, so the unlink methods here edit both sides: they remove
 * this article from the parent's Essay and drop that parent from _parents. Equals compares links,
 * and CompareTo orders by publish date with the newest first. EssayMinBase is the concrete
 * subclass, with constructors that fill in a placeholder title and link.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RaltaZa
{
    /// <summary>
    /// 文章基类
    /// </summary>
    [Serializable()]
    public abstract class EssayBase : IEquatable<EssayBase>, IComparable<EssayBase>
    {
        #region 数据成员  各个属性
        // 文章是属于用户收藏
        private FavoriteGroup favoriteGroup;
        // 文章标题
        private string _title;
        // 文章链接
        private string _link;
        // 简短描述
        private string _description;
        // 文章发布日期
        private DateTime pubDate;
        #region 父母亲
        // 父母亲(可以是文章聚合的源FeedGroup,也可以是标签Tag)
        // 如果父母亲是聚合源,那么访问父母变量应该用ParentFeed;如果父母亲是标签,那么访问父母变量直接访问Parents中的标签项
        protected List<TagBase> _parents;
        // 访问父母变量的另一个变量
        private EssayGroupBase feedParent;
        #endregion
        // 文章的全路径名
        private string fullName;
        // 文章是否已经阅读过
        private bool _hasRead;
        #endregion

        #region 构造函数
        // 构造函数 EssayBase(标题,链接,描述,父母tag,收藏夹)
        public EssayBase(string title, string link, string description, TagBase parent, FavoriteGroup favoriteGroup)
        {
            _title = title;
            _link = link;
            _description = description;

            // The parent passed in starts the list; other tags join later, for example through
            // CustomTag.AddArticle.
            _parents = new List<TagBase>();
            _parents.Add(parent);

            this.favoriteGroup = favoriteGroup;
        }

        public EssayBase(string title, string link, string description, TagBase parent)
            : this(title, link, description, parent, null)
        {
        }

        #endregion

        #region 属性
        public EssayGroupBase FeedParent
        {
            get
            {
                // The result is cached after the first successful lookup. The loop has no break,
                // so if several parents are EssayGroupBase the last one wins. If none is found,
                // null is returned and the search runs again on the next read.
                if (feedParent == null)
                {
                    foreach (TagBase item in _parents)
                    {
                        if (item is EssayGroupBase)
                            feedParent = item as EssayGroupBase;
                    }
                }
                return feedParent;
            }
        }

        public string FullName
        {
            get
            {
                // With a feed parent, the path is refreshed on every read. Without one, the last
                // stored value is returned, which is null until a feed parent has been seen.
                if (ParentFeed != null)
                    fullName = ParentFeed.FullPathName;
                return fullName;
            }
        }

        private EssayGroupBase ParentFeed
        {
            get
            {
                // Unlike FeedParent, this matches on NodeType FeedNode, returns the first match
                // and caches nothing.
                EssayGroupBase result = null;
                foreach (TagBase item in _parents)
                {
                    if (item.NodeType == NodeCategory.FeedNode)
                    {
                        try
                        {
                            result = item as EssayGroupBase;
                            break;
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }

                return result;
            }
        }

        public bool IsFavoritedArticle
        {
            get
            {
                // Any custom tag parent counts, system tags included.
                bool result = false;
                foreach (TagBase item in _parents)
                {
                    if (item.NodeType == NodeCategory.CustomTag)
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }

        #region 属性  Title,Link,Description,PubDate,Parents
        public string Title
        {
            get { return _title; }
            set { _title = value; }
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

        public DateTime PubDate
        {
            get { return pubDate; }
            set { pubDate = value; }
        }

        // 是否已经阅读过
        public bool HasRead
        {
            get { return _hasRead; }
            set { _hasRead = value; }
        }

        public List<TagBase> Parents
        {
            get { return _parents; }
        }
        #endregion


        #endregion

        #region 方法

        #region IEquatable<EssayBase> 成员
        // 比较两个文章是否相同,链接相同即视为相同
        public bool Equals(EssayBase other)
        {
            // Link is the identity: articles with equal links are equal whatever their titles, so
            // Contains and Remove on a List<EssayBase> match by link.
            return Link == other.Link;
        }
        #endregion

        #region IComparable<EssayBase> 成员
        // 按发布时间进行比较,越先发布的越大
        public int CompareTo(EssayBase other)
        {
            // The comparison is reversed. If this article was published before other,
            // other.pubDate is later and the result is positive, so an ascending sort puts the
            // newest articles first.
            return other.pubDate.CompareTo(pubDate);
        }
        #endregion

        #region 关联调整

        // 移除与该文章相关的自定义标签
        public void RemoveAllRelateTag()
        {
            // Walks backwards so RemoveAt(i) only shifts entries already visited. System and user
            // custom tags are both removed here; feed parents stay.
            for (int i = _parents.Count - 1; i >= 0; i--)
            {
                TagBase tb = _parents[i];
                if (tb.NodeType == NodeCategory.CustomTag)
                {
                    CustomTag ct = tb as CustomTag;
                    ct.Essay.Remove(this);
                    _parents.RemoveAt(i);
                }
            }
        }

        // 移除该文章所有相关的聚合feed
        public void RemoveAllRelatedFeed()
        {
            // 这样倒着废除,可以不需要marknodeadd
            for (int i = _parents.Count - 1; i >= 0; i--)
            {
                TagBase st = _parents[i];
                if (st.NodeType == NodeCategory.FeedNode)
                {
                    EssayGroupBase feed = st as EssayGroupBase;
                    // The article is taken out of every feed parent, not only one particular feed.
                    feed.Essay.Remove(this);
                    _parents.RemoveAt(i);
                }
            }
        }

        // 移除与该文章相关的自定义标签,只剩下文章所在的聚合feed源,和一些系统的tag
        public void RemoveRelateTagExceptSystemTag()
        {
            for (int i = _parents.Count - 1; i >= 0; i--)
            {
                TagBase tb = _parents[i];
                // Same backward walk as RemoveAllRelateTag, but tags with IsSystem set are kept.
                if (tb.NodeType == NodeCategory.CustomTag && tb.IsSystem == false)
                {
                    CustomTag ct = tb as CustomTag;
                    ct.Essay.Remove(this);
                    _parents.RemoveAt(i);
                }
            }
        }

        public string GetRelateTagText()
        {
            StringBuilder sb = new StringBuilder("");
            foreach (TagBase item in _parents)
            {
                // Each non-system tag name is followed by a comma, so tags a and b give "a,b,".
                // With no such tags the text is "无".
                if (item.NodeType == NodeCategory.CustomTag && item.IsSystem == false)
                {
                    sb.Append(item.DisplayName);
                    sb.Append(",");
                }
            }
            if (sb.Length == 0)
                sb.Append("无");
            return sb.ToString();
        }

        public List<string> GetRelateTagList()
        {
            List<string> result = new List<string>();
            foreach (TagBase item in _parents)
            {
                if (item.NodeType == NodeCategory.CustomTag && item.IsSystem == false)
                {
                    result.Add(item.DisplayName);
                }
            }
            return result;
        }

        // 获取当前tag下某博文所属的,一个或几个的自定义工具标签
        // 调用这个方法的前提是,已经先确定了父亲是自定义工具,并不是聚合feed,所以直接硬转换就行了,没有问题
        public List<CustomTag> GetRelateCustomTag()
        {
            // Same filter as GetRelateTagList, but it returns the tag objects instead of their
            // names.
            List<CustomTag> result = new List<CustomTag>();
            foreach (TagBase item in _parents)
            {
                if (item.NodeType == NodeCategory.CustomTag && item.IsSystem == false)
                {
                    CustomTag ct = item as CustomTag;
                    result.Add(ct);
                }
            }
            return result;
        }
        #endregion

        #region 拷贝文章数据到本文章

        /// <summary>
        /// Only title and description are copied. The link, publish date, read flag and parents of
        /// this instance stay as they are, so the article keeps its tag relations.
        /// </summary>
        public virtual void CopyNewFields(EssayBase article)
        {
            this._title = article.Title;
            this._description = article.Description;
        }
        #endregion

        #endregion
    }

    [Serializable()]
    public class EssayMinBase : EssayBase
    {
        public EssayMinBase(TagBase parent)
            : this("空", "http://", "", parent, null)
        {
        }
        public EssayMinBase(TagBase parent, FavoriteGroup favoriteGroup)
            : this("空", "http://", "", parent, favoriteGroup)
        {
        }
        // 构造函数 EssayMinBase(标题,链接,描述,父母tag,收藏夹)
        public EssayMinBase(string title, string link, string description, TagBase parent, FavoriteGroup favoriteGroup)
            : base(title, link, description, parent, favoriteGroup)
        {
        }
    }
}
