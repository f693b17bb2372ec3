using DevExpress.XtraBars;

namespace IxreBex.SecuFilter
{
    public partial class ucFilterParamsGrid
    {
        /// <summary>
        /// 把菜单项登记到工具栏管理器(已登记的不重复登记)
        /// </summary>
        private void AddMenuItem(BarManager manager, BarItem item)
        {
            if (!manager.Items.Contains(item))
            {
                manager.Items.Add(item);
            }
        }
    }
}
