using System.Drawing;

namespace RenreLin.Properties
{
    /// <summary>
    /// 程序集资源(首次提交缺少资源文件；加载动画 _294 与按钮图 danyuange 为空白占位图)
    /// </summary>
    internal class Resources
    {
        private static Bitmap _294Image;
        private static Bitmap danyuangeImage;

        internal static Bitmap _294
        {
            get { return _294Image ?? (_294Image = new Bitmap(16, 16)); }
        }

        internal static Bitmap danyuange
        {
            get { return danyuangeImage ?? (danyuangeImage = new Bitmap(16, 16)); }
        }
    }
}
