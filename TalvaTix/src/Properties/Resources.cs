using System.Drawing;
using System.IO;

namespace TalvaTix.Properties
{
    /// <summary>
    /// 资源：EMXLRibbon 为功能区XML（嵌入为 TalvaTix.Properties.EMXLRibbon.xml），ExcelMenuIcon 为菜单图标（空白占位图片）
    /// </summary>
    internal static class Resources
    {
        internal static string EMXLRibbon
        {
            get
            {
                using (StreamReader reader = new StreamReader(typeof(Resources).Assembly.GetManifestResourceStream("TalvaTix.Properties.EMXLRibbon.xml")))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        internal static Image ExcelMenuIcon
        {
            get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("TalvaTix.Properties.ExcelMenuIcon.png")); }
        }
    }
}
