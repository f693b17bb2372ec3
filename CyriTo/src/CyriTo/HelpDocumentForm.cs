using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 券商交易设置的帮助说明：放在帮助窗口上(窗口背景为帮助图片)，底部一个关闭按钮
    /// </summary>
    public class HelpDocumentForm : UserControl
    {
        private readonly KDrawingBoard kDrawingBoard = new KDrawingBoard();

        public HelpDocumentForm()
        {
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.Transparent;
            kDrawingBoard.Dock = DockStyle.Fill;
            kDrawingBoard.BackColor = Color.Transparent;
            this.Controls.Add(kDrawingBoard);

            KButton closeButton = new KButton();
            closeButton.Text = "关闭";
            closeButton.Click += new ObjectMouseEventHandle(closeButton_Click);
            kDrawingBoard.AddControl(closeButton);
            this.SizeChanged += delegate
            {
                closeButton.Rectangle = new Rectangle(this.Width - 95, this.Height - 33, 80, 23);
                kDrawingBoard.Draw();
            };
        }

        private void closeButton_Click(object sender, ObjectMouseEventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.Close();
            }
        }
    }
}
