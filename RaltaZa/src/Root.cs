/*
 * Represents the top node of the source-management tree, a node that is not meant to be displayed.
 * It finds the favorites-group child and caches it on first access. It also carries two view
 * settings for the separate window and its detail list. MoveNode always refuses, so the root
 * itself cannot be moved through it.
 */
using System;

namespace RaltaZa
{
    /// <summary>
    /// 信息源管理面板树根节点
    /// </summary>
    [Serializable]
    public class Root : OrganizeBase
    {
        /// <summary>
        /// The cache is filled on the first successful lookup and never cleared. If ChildNodes
        /// changes later, this does not notice.
        /// </summary>
        private FavoriteGroup _favoriteTag;



        private ShowAllOrUnreadCategory showAllOrUnread;

        public Root()
            : base(NodeCategory.Root)
        {
            DisplayName = "根，不要显示";
        }


        /// <summary>
        /// 取得文章收藏夹节点
        /// </summary>
        public FavoriteGroup FavoriteTag
        {
            get
            {
                if (_favoriteTag == null)
                {
                    FavoriteGroup res = null;
                    // Returns the first child whose NodeType is FavoriteGroup. If that child is
                    // not actually a FavoriteGroup, the cast yields null and the getter throws. A
                    // failed lookup is not cached, so each access scans again.
                    foreach (NodeBase nb in this.ChildNodes)
                    {
                        if (nb.NodeType == NodeCategory.FavoriteGroup)
                        {
                            res = nb as FavoriteGroup;
                            break;
                        }
                    }
                    if (res == null)
                        throw new NullReferenceException("不存在加入收藏节点");
                    _favoriteTag = res;
                }
                return _favoriteTag;
            }
        }

        /// <summary>
        /// 独立窗体的显示状态
        /// </summary>
        public ShowAllOrUnreadCategory ShowAllOrUnread
        {
            get
            {
                return showAllOrUnread;
            }
            set
            {
                showAllOrUnread = value;
            }
        }

        /// <summary>
        /// The detail view defaults to the List style until it is set.
        /// </summary>
        private DetailShowCategory _detailShowStyle = DetailShowCategory.List;
        public DetailShowCategory DetailShowStyle
        {
            get { return _detailShowStyle; }
            set { _detailShowStyle = value; }
        }

        /// <summary>
        /// Whatever the arguments, this returns false and sets a fixed error text. Callers must
        /// check the result and show errorText.
        /// </summary>
        public virtual bool MoveNode(NodeBase currentNode, NodeMoveCategory moveType, out string errorText)
        {
            errorText = "不可移动的根文件夹";
            return false;
        }
    }
}
