using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace LorreLio
{
    /// <summary>
    /// 下拉菜单里的树(类型选择：带复选框的TreeList)
    /// </summary>
    public class ToolDropDownTree : ToolStripControlHost
    {
        public ToolDropDownTree()
            : base(new TreeList())
        {
            TreeList tree = this.TreeView;
            tree.OptionsView.ShowCheckBoxes = true;
            tree.OptionsView.ShowColumns = false;
            tree.OptionsBehavior.Editable = false;
        }

        /// <summary>
        /// 下拉的树
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeList TreeView
        {
            get { return this.Control as TreeList; }
        }
    }
}
