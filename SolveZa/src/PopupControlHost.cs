using System.Drawing;
using System.Windows.Forms;

namespace SolveZa
{
    /// <summary>
    /// 弹出框：把一个控件放进下拉层显示（Show(控件, x, y)），失去焦点或点别处时关闭（Closed）。
    /// 框的大小跟随所放控件；子类在 OnPaint 画边框，_changeRegion 为真时（正在改大小）不画。
    /// </summary>
    public class PopupControlHost : ToolStripDropDown
    {
        protected Color _borderColor = Color.Gray;
        protected bool _changeRegion;
        private readonly ToolStripControlHost _host;

        public PopupControlHost(Control control)
        {
            AutoSize = false;
            DropShadowEnabled = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            _host = new ToolStripControlHost(control) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
            Items.Add(_host);
            FitToControl(control);
            control.SizeChanged += (sender, e) => FitToControl(control);
        }

        private void FitToControl(Control control)
        {
            _changeRegion = true;
            _host.Size = control.Size;
            Size = control.Size;
            _changeRegion = false;
        }
    }
}
