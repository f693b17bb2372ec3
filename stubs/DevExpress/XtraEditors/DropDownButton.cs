// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
    /// <summary>A button with an arrow part: the arrow (or the whole button when ActAsDropDown) drops down DropDownControl.</summary>
    public class DropDownButton : SimpleButton
    {
        const int ArrowWidth = 16;
        public DropDownButton() { ShowArrowButton = true; }

        public event EventHandler ArrowButtonClick;
        public IDXDropDownControl DropDownControl { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool ShowArrowButton { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool IsOpened { get { return DropDownControl != null && DropDownControl.Visible; } }

        public void ShowDropDown() { if (DropDownControl != null) DropDownControl.Show(MenuManager, this, new Point(0, Height)); }
        public void HideDropDown() { if (DropDownControl != null) DropDownControl.Hide(); }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsOpened) HideDropDown(); // its drop-down leaves a click on the button to the button
            else if (e.Button == MouseButtons.Left && ShowArrowButton && (ActAsDropDown || e.X >= Width - ArrowWidth) && ClientRectangle.Contains(e.Location))
            {
                var h = ArrowButtonClick; if (h != null) h(this, EventArgs.Empty);
                ShowDropDown();
            }
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            var p = PointToClient(MousePosition);
            if (ShowArrowButton && (ActAsDropDown || p.X >= Width - ArrowWidth) && ClientRectangle.Contains(p)) return;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowArrowButton || DropDownArrowStyle == DropDownArrowStyle.Hide) return;
            int x = Width - ArrowWidth, cy = Height / 2;
            if (!ActAsDropDown) e.Graphics.DrawLine(SystemPens.ControlDark, x, 3, x, Height - 4);
            e.Graphics.FillPolygon(Enabled ? Brushes.Black : Brushes.Gray, new[] { new Point(x + 4, cy - 2), new Point(x + 12, cy - 2), new Point(x + 8, cy + 2) });
        }
    }
}
