using System.Drawing;
using System.IO;

namespace RalraTo.Properties
{
    /// <summary>
    /// 界面图片与托盘图标（RalraTo\Resources\ 下的占位图，作为嵌入资源）。
    /// 每次读取都返回新对象：OwFormCommon.GetImage 会释放传入的图片。
    /// </summary>
    internal class Resources
    {
        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("RalraTo.Resources." + name);
        }

        private static Bitmap LoadImage(string name)
        {
            using (Stream stream = Open(name + ".png"))
            {
                // Copied so the bitmap does not depend on the resource stream staying open.
                return new Bitmap(System.Drawing.Image.FromStream(stream));
            }
        }

        private static Icon LoadIcon(string name)
        {
            using (Stream stream = Open(name + ".ico"))
            {
                return new Icon(stream);
            }
        }

        internal static Icon update { get { return LoadIcon("update"); } }
        internal static Icon update1 { get { return LoadIcon("update1"); } }
        internal static Icon update2 { get { return LoadIcon("update2"); } }
        internal static Icon update3 { get { return LoadIcon("update3"); } }
        internal static Icon update4 { get { return LoadIcon("update4"); } }

        internal static Bitmap bg { get { return LoadImage("bg"); } }
        internal static Bitmap loading { get { return LoadImage("loading"); } }
        internal static Bitmap loading_bg { get { return LoadImage("loading_bg"); } }
        internal static Bitmap bk { get { return LoadImage("bk"); } }
        internal static Bitmap btn_close { get { return LoadImage("btn_close"); } }
        internal static Bitmap submit { get { return LoadImage("submit"); } }
        internal static Bitmap title { get { return LoadImage("title"); } }
        internal static Bitmap update_bg3 { get { return LoadImage("update_bg3"); } }
        internal static Bitmap close_btn { get { return LoadImage("close_btn"); } }
        internal static Bitmap btn_bg { get { return LoadImage("btn_bg"); } }
        internal static Bitmap logo { get { return LoadImage("logo"); } }
        internal static Bitmap icon4 { get { return LoadImage("icon4"); } }
    }
}
