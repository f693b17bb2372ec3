/*
 * The favorites node of the tree. Its children are custom tags, and two of them are system tags
 * found by display name: "全部收藏" and "无标签". Favoriting an article adds it to every system tag
 * child, and ClearTag prunes user tags that hold no articles. The two tag properties look up their
 * tags in ChildNodes on first use and cache them.
 */
using System;
using System.Collections.Generic;


namespace RaltaZa
{
    // 自定义tag（我的收藏中的）
    [Serializable()]
    public class FavoriteGroup : OrganizeBase
    {
        #region 数据成员

        #region 2个中系统的tag
        // 全部收藏这个tag
        private CustomTag allFavoriteTag;
        // 无tag这个tag
        private CustomTag noTag;
        #endregion

        #endregion

        #region 构造函数
        public FavoriteGroup()
            : base(NodeCategory.FavoriteGroup)
        {
            this.DisplayName = "我的收藏";
            this.IsSystem = true;
        }
        #endregion

        #region 方法
        #region 关于tag和文章之间关系的操作

        // 给所有的系统tag添加文章（全部收藏,无标签）
        public void FavoriteArticle(EssayBase article)
        {
            // 添加到每一个系统的tag中
            foreach (NodeBase item in ChildNodes)
            {
                // Only system custom tags receive the article. AddArticle ignores an article
                // already present, so favoriting twice changes nothing.
                if (item.NodeType == NodeCategory.CustomTag && item.IsSystem == true)
                {
                    CustomTag customTag = item as CustomTag;
                    customTag.AddArticle(article);
                }
            }
        }

        // 清空没有文章的自定义标签
        public void ClearTag()
        {
            // 这样倒着废除,可以不需要marknodeadd
            for (int i = ChildNodes.Count - 1; i >= 0; i--)
            {
                // A backward index walk, so removing entry i does not shift entries not yet
                // checked. System tags are kept even when they are empty.
                if (ChildNodes[i].NodeType == NodeCategory.CustomTag && ChildNodes[i].IsSystem == false)
                {
                    CustomTag customTag = ChildNodes[i] as CustomTag;
                    if (customTag.Essay.Count == 0)
                    {
                        _childNodes.Remove(customTag);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region 属性

        public CustomTag AllFavoriteTag
        {
            get
            {
                // Cached once found. There is no break, so the last matching child wins; if none
                // matches, null is returned and the search repeats on the next read.
                if (allFavoriteTag == null)
                {
                    foreach (NodeBase item in ChildNodes)
                    {
                        if (item.DisplayName == "全部收藏" && item.IsSystem == true)
                        {
                            allFavoriteTag = item as CustomTag;
                        }
                    }
                }
                return allFavoriteTag;
            }
        }

        public CustomTag NoTag
        {
            get
            {
                // Same lazy lookup as AllFavoriteTag, by the name "无标签".
                if (noTag == null)
                {
                    foreach (NodeBase item in ChildNodes)
                    {
                        if (item.DisplayName == "无标签" && item.IsSystem == true)
                        {
                            noTag = item as CustomTag;
                        }
                    }
                }
                return noTag;
            }
        }
        #endregion
    }
}
