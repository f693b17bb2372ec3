using System.Drawing;
using System.Windows.Forms;

namespace LorreLio
{
    /// <summary>
    /// 下载进度条：底图BackImage上按Value(0~200)画出进度图BarImage；没有图片时用底色和蓝色
    /// </summary>
    public class EMProgressBar : Control
    {
        /// <summary>
        /// Value的满值
        /// </summary>
        private const int Maximum = 200;
        private int value;

        public EMProgressBar()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public Image BackImage { get; set; }

        public Image BarImage { get; set; }

        /// <summary>
        /// 进度(0~200，超出时取边界值)
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value < 0 ? 0 : (value > Maximum ? Maximum : value); }
        }

        /// <summary>
        /// 按当前进度重画
        /// </summary>
        public void draw()
        {
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle all = this.ClientRectangle;
            if (BackImage != null)
            {
                e.Graphics.DrawImage(BackImage, all);
            }
            else
            {
                using (SolidBrush back = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(back, all);
                }
            }
            Rectangle bar = new Rectangle(all.X, all.Y, all.Width * value / Maximum, all.Height);
            if (bar.Width <= 0)
            {
                return;
            }
            if (BarImage != null)
            {
                e.Graphics.DrawImage(BarImage, bar);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.DodgerBlue, bar);
            }
        }
    }
}
