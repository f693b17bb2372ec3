using System.Drawing;
using System.Windows.Forms;

namespace TorroVan.BlockTreeList
{
    /// <summary>
    /// 搜索弹出框打开期间的消息过滤：在搜索框和弹出框之外按下鼠标时关闭弹出框
    /// </summary>
    public class GlobalMouseHandler : IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCRBUTTONDOWN = 0x00A4;

        private readonly FilterForm _filterForm;

        public GlobalMouseHandler(FilterForm filterForm)
        {
            _filterForm = filterForm;
        }

        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                    TreeListFilterForm popup = _filterForm.TreeFilterForm;
                    if (popup == null || !popup.Visible || _filterForm.IsDisposed)
                    {
                        break;
                    }
                    Point point = Control.MousePosition;
                    Rectangle box = _filterForm.RectangleToScreen(_filterForm.ClientRectangle);
                    if (!box.Contains(point) && !popup.DesktopBounds.Contains(point))
                    {
                        popup.Hide();
                    }
                    break;
            }
            // 消息照常传递
            return false;
        }
    }
}
