using System.Drawing;

namespace LordeRex.Properties
{
    /// <summary>
    /// 资源：RangeSelect 为“拾取单元格”按钮图片（空白占位图片，嵌入为 LordeRex.Properties.RangeSelect.png）
    /// </summary>
    internal static class Resources
    {
        internal static Image RangeSelect
        {
            get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("LordeRex.Properties.RangeSelect.png")); }
        }
    }
}
