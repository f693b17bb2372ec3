/*
 * Layout state for a collapsible group box in the management view. On top of ManageBookingNodeBase
 * it keeps an expanded flag, the expand and collapse images, and the expand button's rectangle,
 * which UpdateLocation recomputes after the base layout.
 */
using System.Drawing;

namespace RaltaZa
{
    /// <summary>
    /// 管理 聚合框基类
    /// </summary>
    public class ManageBookingGroupBase : ManageBookingNodeBase
    {
        #region Consts

        // 聚合框中工具菜单中显示的文本
        public const string DELETEDIRECTORY_TEXT = "删除目录";
        public const string MERGEDIRECTORY_TEXT = "合并目录";

        #endregion

        #region 构造函数
        // 构造函数
        public ManageBookingGroupBase(Rectangle frameRectangle, ImgHelper imgHelper)
            : base(frameRectangle, imgHelper)
        {
            // The images are taken from the ImgHelper once, at construction; the setters below can
            // replace them.
            btnExpandImg = imgHelper.DicDDBtnTriangleImg;
            btnCollapseImg = imgHelper.CollapseImg;
        }
        #endregion

        #region 数据成员
        /// <summary>
        /// Starts false until IsExpand is set.
        /// </summary>
        private bool isExpand;                          // 是否展开
        private Rectangle btnExpandRectangle;           // 展开的rect区域
        private Image btnExpandImg;                     // 展开的图片
        private Image btnCollapseImg;                   // 收缩的图片
        #endregion

        #region 属性
        // 是否展开
        public bool IsExpand
        {
            get { return isExpand; }
            set { isExpand = value; }
        }
        // 展开的rect区域
        public Rectangle BtnExpandRectangle
        {
            get { return btnExpandRectangle; }
            set { btnExpandRectangle = value; }
        }
        public Image BtnExpandImg
        {
            get { return btnExpandImg; }
            set { btnExpandImg = value; }
        }
        public Image BtnCollapseImg
        {
            get { return btnCollapseImg; }
            set { btnCollapseImg = value; }
        }
        #endregion

        #region 方法
        protected override void UpdateLocation()
        {
            base.UpdateLocation();
            // Computed after base.UpdateLocation. The 10×10 button sits at a fixed X of 12, with Y
            // 12 pixels below the frame's top, so a frame at Y 100 gives (12,112,10,10).
            btnExpandRectangle = new Rectangle(12, // X
                                                12 + frameRectangle.Y,  // Y
                                                10, // Width
                                                10); // Height
        }
        #endregion
    }
}
