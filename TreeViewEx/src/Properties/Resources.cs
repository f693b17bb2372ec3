using System.Drawing;

namespace TreeViewEx.Properties
{
    /// <summary>
    /// 资源：back 为选中行的背景图（空白占位图片，嵌入为 TreeViewEx.Properties.back.png）
    /// </summary>
    internal static class Resources
    {
        internal static Image back
        {
            get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("TreeViewEx.Properties.back.png")); }
        }
    }
}
