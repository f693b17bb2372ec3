using System.Drawing;

namespace GaldaLix.Properties
{
    /// <summary>
    /// 程序集资源(首次提交缺少资源文件；加载动画 _294 为空白占位图)
    /// </summary>
    internal class Resources
    {
        private static Bitmap _294Image;

        internal static Bitmap _294
        {
            get { return _294Image ?? (_294Image = new Bitmap(16, 16)); }
        }
    }
}
