/*
 * A tag that holds a list of articles and keeps a two-way link with each of them. Adding or
 * removing an article here also updates that article's Parents list, so the tag's Essay list and
 * the article's Parents change together.
 */
using System;
using System.Collections.Generic;

namespace RaltaZa
{
    [Serializable()]
    public class CustomTag : TagBase
    {
        // 构造函数
        public CustomTag(string displayName, bool isSystem)
            : base(NodeCategory.CustomTag)
        {
            this.DisplayName = displayName;
            this.IsSystem = isSystem;
        }

        // 实现
        public override List<EssayGroupBase> GetFetchFeedExceptChild(NodeBase childNode, out List<EssayGroupBase> childFeeds)
        {
            // A tag owns no feeds, so both the result and childFeeds come back empty.
            childFeeds = new List<EssayGroupBase>();
            return new List<EssayGroupBase>();
        }

        // 自定义tag添加新文章
        public bool AddArticle(EssayBase article)
        {
            // Returns false for null or for an article already in the list, so adding twice never
            // duplicates the link on either side.
            if (article == null)
                return false;

            // 如果已经包含了
            if (Essay.Contains(article))
                return false;

            Essay.Add(article);
            article.Parents.Add(this);
            return true;
        }
        // 自定义tag中移除文章
        public override void RemoveRelateArticle(EssayBase article)
        {
            if (article == null)
                return;

            // 如果不包含
            if (!Essay.Contains(article))
                return;
            Essay.Remove(article);
            article.Parents.Remove(this);
        }

        // 清空文章
        public override void ClearArticles()
        {
            // Only each article's Parents list changes inside the loop. Essay is cleared after the
            // loop, so the list being enumerated is not modified during enumeration.
            foreach (EssayBase item in Essay)
            {
                item.Parents.Remove(this);
            }
            Essay.Clear();
        }
    }
}
