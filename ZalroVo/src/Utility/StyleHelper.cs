using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.Uctrol.PopupWindow;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 界面样式：背景色、数值显示格式、树的展开层级
    /// </summary>
    public static class StyleHelper
    {
        public static readonly Color BackgroudColor = Color.FromArgb(240, 243, 248);

        /// <summary>
        /// 按用户设置的格式显示数值：万/亿 先缩放再加单位；非数字原样显示
        /// </summary>
        public static string ChangeDisplayFormate(string displayText, FormatEntity fe)
        {
            double value;
            if (fe == null || string.IsNullOrEmpty(fe.Format) || !double.TryParse(displayText, out value))
            {
                return displayText;
            }
            if (fe.SelectFormatType == DataFormatType.Million)
            {
                if (fe.Extension == UnitExtention.TenThousand) return (value / 10000.0).ToString(fe.Format) + "万";
                if (fe.Extension == UnitExtention.HundredMillion) return (value / 100000000.0).ToString(fe.Format) + "亿";
            }
            return value.ToString(fe.Format);
        }

        /// <summary>
        /// 展开第一层，收起第二层及以下
        /// </summary>
        public static void CollapseSecLevel(TreeListNode node)
        {
            node.Expanded = true;
            foreach (TreeListNode child in node.Nodes)
            {
                child.Expanded = false;
            }
        }
    }
}
