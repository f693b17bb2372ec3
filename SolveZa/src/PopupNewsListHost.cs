/*
 * A popup host that paints its own dark background inside a double grey border and sets a border
 * colour on the base class. This painting runs after the base paint and is skipped while
 * _changeRegion is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa
{
    class PopupNewsListHost : PopupControlHost
    {
        public PopupNewsListHost(Control control)
            : base(control)
        {
            _borderColor = Color.FromArgb(193, 83, 31);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!_changeRegion)
            {
                Graphics g = e.Graphics;

                using (Brush bBackground = new SolidBrush(Color.FromArgb(20, 20, 20)))
                {
                    g.FillRectangle(bBackground, this.ClientRectangle);
                }

                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(100, 100, 100), ButtonBorderStyle.Solid);
                // The second border is inset by 1 px on each side, which together with the first
                // gives a 2 px frame.
                ControlPaint.DrawBorder(e.Graphics, new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2),
                                                             Color.FromArgb(100, 100, 100), ButtonBorderStyle.Solid);
            }
        }
    }
}
