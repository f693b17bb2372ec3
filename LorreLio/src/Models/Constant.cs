using System.Drawing;
using CyriTo;

namespace LorreLio.Models
{
    /// <summary>
    /// 公用的常量和引用：主程序、收藏夹树的文件夹图标、键盘精灵的范围值
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 主程序(消息框等)
        /// </summary>
        public static IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }

        /// <summary>
        /// 收起的文件夹图标(图标文件没有：空白占位图)
        /// </summary>
        public static readonly Image CollapsedFolderImg = new Bitmap(16, 16);

        /// <summary>
        /// 展开的文件夹图标(图标文件没有：空白占位图)
        /// </summary>
        public static readonly Image ExpanedFolder = new Bitmap(16, 16);

        /// <summary>
        /// 范围值的字母，其序号是RangeNameArr中中文范围值的下标
        /// </summary>
        public enum RangeType
        {
            a,
            b
        }

        /// <summary>
        /// 范围值的中文(按RangeType的序号)
        /// </summary>
        public static readonly string[] RangeNameArr = new string[] { "1M以下", "1M-1.5M" };
    }
}
