using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace ZentaTix.Utility
{
    /// <summary>
    /// 模块内树与表格的统一外观
    /// </summary>
    public static class StyleHelper
    {
        private static readonly Color BackColor = Color.FromArgb(214, 214, 214);
        private static readonly Color EvenRowColor = Color.FromArgb(244, 244, 244);
        private static readonly Color FocusedColor = Color.FromArgb(49, 106, 197);

        /// <summary>
        /// 树的外观：无指示列与列头，选中行高亮
        /// </summary>
        public static void SetTreeList(TreeList treeList)
        {
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowColumns = false;
            treeList.Appearance.FocusedRow.BackColor = FocusedColor;
            treeList.Appearance.FocusedRow.ForeColor = Color.White;
            treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            treeList.Appearance.FocusedRow.Options.UseForeColor = true;
        }

        /// <summary>
        /// 表格强制颜色：奇偶行、焦点行与列头
        /// </summary>
        public static void SetGridForceColor(GridView view)
        {
            view.OptionsView.EnableAppearanceEvenRow = true;
            view.OptionsView.EnableAppearanceOddRow = true;
            view.Appearance.EvenRow.BackColor = EvenRowColor;
            view.Appearance.EvenRow.Options.UseBackColor = true;
            view.Appearance.OddRow.BackColor = Color.White;
            view.Appearance.OddRow.Options.UseBackColor = true;
            view.Appearance.FocusedRow.BackColor = FocusedColor;
            view.Appearance.FocusedRow.ForeColor = Color.White;
            view.Appearance.FocusedRow.Options.UseBackColor = true;
            view.Appearance.FocusedRow.Options.UseForeColor = true;
            view.Appearance.HeaderPanel.BackColor = BackColor;
            view.Appearance.HeaderPanel.Options.UseBackColor = true;
        }

        /// <summary>
        /// 只展开第一个根节点(及其第一层)，其余全部折叠
        /// </summary>
        public static void CollapseButFirst(TreeList treeList)
        {
            treeList.CollapseAll();
            if (treeList.Nodes.Count > 0)
            {
                TreeListNode first = treeList.Nodes[0];
                first.Expanded = true;
            }
        }
    }
}
