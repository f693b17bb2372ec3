/*
 * Provides three 88x24 button images cut once, when the type initializes, from one sprite file at
 * vertical offsets 0, 24 and 48: the normal, hover and pressed states.
 */
using System.Drawing;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    public static class ButtonResource
    {
        private static Size size = new Size(88, 24);

        /// <summary>
        /// 按钮常规图片
        /// </summary>
        public static readonly Image imgBefore = CommonHelper.GetImage("msgbtn.png", new Point(0, 0), size);
        /// <summary>
        /// 按钮常变色图
        /// </summary>
        public static readonly Image imgHover = CommonHelper.GetImage("msgbtn.png", new Point(0, 24), size);
        /// <summary>
        /// 按钮常量变色图
        /// </summary>
        public static readonly Image imgClick = CommonHelper.GetImage("msgbtn.png", new Point(0, 48), size);
    }
}
