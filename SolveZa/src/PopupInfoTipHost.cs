/*
 * Popup host that paints a solid one-pixel border in a fixed colour over the base painting, except
 * when the inherited _changeRegion flag is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa
{
    internal class PopupInfoTipHost : PopupControlHost
    {
        public PopupInfoTipHost(Control control)
            : base(control)
        {
            this._borderColor = Color.FromArgb(193, 83, 31);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_changeRegion)
            {
                // Drawn after base.OnPaint, so the border sits on top of whatever the base
                // painted.
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                   _borderColor, ButtonBorderStyle.Solid);
            }
        }
    }
}
