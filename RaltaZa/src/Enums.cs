using System.Drawing;

namespace RaltaZa
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public enum NodeCategory
    {
        Root,
        Group,
        CustomTag,
        FavoriteGroup,
        SystemGroup,
        CustomGroup,
        FeedNode
    }

    /// <summary>
    /// 节点移动方式：进入目标节点作为子节点、插到目标节点之前、插到“我的订阅”/“系统订阅”的最前面
    /// </summary>
    public enum NodeMoveCategory
    {
        EnterToChild,
        InsertPrior,
        InsertToFirstCustom,
        InsertToFirstSystem
    }

    /// <summary>
    /// 新加入的节点，或树中已有节点的移动
    /// </summary>
    public enum MoveType
    {
        AddItem,
        MoveItem
    }

    /// <summary>
    /// 订阅的更新方式
    /// </summary>
    public enum UpdateCategory
    {
        Custom,
        NoUpdate,
        ProviderSuggestion
    }

    /// <summary>
    /// 新建对话框的类型：订阅或目录
    /// </summary>
    public enum NewNodeCategory
    {
        FeedNode,
        Group
    }

    /// <summary>
    /// 文章显示方式：摘要或列表
    /// </summary>
    public enum DetailShowCategory
    {
        Detail,
        List
    }

    /// <summary>
    /// 显示全部文章或只显示未读文章
    /// </summary>
    public enum ShowAllOrUnreadCategory
    {
        ShowAll,
        ShowUnread
    }

    public delegate void AllSelectDelegate();
    public delegate void AllNotSelectDelegate();
    public delegate void ReverseSelectDelegate();
    public delegate void DeleteFeedDelegate(ManageBookingNodeBase node);
    public delegate void MergeFeedDelegate(ManageBookingNodeBase node);
    public delegate void CheckedNodeDelegate(ManageBookingNodeBase node);
    public delegate void RenameDelegate(ManageBookingNodeBase node);
    public delegate void PageSelecterObjectClick(int pageNumber);

    /// <summary>
    /// 皮肤图片的尺寸
    /// </summary>
    public sealed class ConstValues
    {
        /// <summary>树图标(icon2.png中16x16的格子)</summary>
        public static readonly Size ImgSize = new Size(16, 16);
        /// <summary>下拉按钮左半部分(buttonbg2.png，四种状态竖排，每种23像素高)</summary>
        public static readonly Size BtnLeftPartBGImgSize = new Size(78, 92);
        /// <summary>下拉按钮右半部分(buttonbg1.png)</summary>
        public static readonly Size BtnRightPartBGImgSize = new Size(5, 92);
        /// <summary>管理订阅按钮(buttonbg.png，四种状态竖排，85x23)</summary>
        public static readonly Size BtnBGImgSize = new Size(85, 92);
    }
}
