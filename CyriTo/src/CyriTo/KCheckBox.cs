using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 复选框：单击切换IsChecked(先切换，再触发MouseUp/Click，处理程序读到的是新状态)
    /// </summary>
    public class KCheckBox : KControlBase
    {
        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (this.Parent != null)
                {
                    this.Parent.Draw();
                }
            }
        }

        internal override void DoMouseUp(MouseEventArgs e)
        {
            if (this.IsClick && this.Contains(e.Location))
            {
                isChecked = !isChecked;
            }
            base.DoMouseUp(e);
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Rectangle rect = this.Rectangle;
            int size = 13;
            Rectangle box = new Rectangle(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
            ControlPaint.DrawCheckBox(e.Graphics, box, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
            Rectangle textRect = new Rectangle(box.Right + 4, rect.Y, rect.Width - size - 4, rect.Height);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textRect, this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
