// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>A small borderless form showing a title and a caption line while work goes on; shown on creation.</summary>
    public class WaitDialogForm : Form
    {
        readonly Label titleLabel = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label captionLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitDialogForm() : this(string.Empty, string.Empty, new Size(260, 50)) { }
        public WaitDialogForm(string caption) : this(caption, string.Empty, new Size(260, 50)) { }
        public WaitDialogForm(string caption, string title) : this(caption, title, new Size(260, 50)) { }
        public WaitDialogForm(string caption, Size size) : this(caption, string.Empty, size) { }
        public WaitDialogForm(string caption, string title, Size size)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false; ShowInTaskbar = false; TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(size.Width, size.Height + 24);
            Controls.Add(captionLabel); Controls.Add(titleLabel);
            titleLabel.Text = title; captionLabel.Text = caption;
            Text = string.Empty;
            Show();
            Refresh();
        }

        public string Caption { get { return captionLabel.Text; } set { SetCaption(value); } }
        public string Title { get { return titleLabel.Text; } set { titleLabel.Text = value; titleLabel.Refresh(); } }

        public void SetCaption(string caption) { captionLabel.Text = caption; captionLabel.Refresh(); }
    }
}
